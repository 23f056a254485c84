using System.IO;
using System.Windows.Forms;
using MMS;
using Xunit;

public class SharedTests
{
	[Fact]
	public void MciPlaysPausesAndStopsAFileAndNamesErrors()
	{
		string strFile = Path.Combine(Path.GetDirectoryName(Media.Message()), "one.wav");
		MCI mci = new MCI(strFile, "SharedTest");
		Assert.Equal(new[] { 0, 0, 0 }, new[] { mci.Play(), mci.Pause(), mci.Stop() });
		Assert.NotEqual(0, mci.Play());

		MCI missing = new MCI(strFile + ".gone", "SharedTestGone");
		int nError = missing.Play();
		Assert.NotEqual(0, nError);
		Assert.Equal("The specified device is not open or is not known.", missing.GetError(nError));
	}
}

public class SmilTabControlTests
{
	[Fact]
	public void HostPicksAndPlaysSongOrSaysCannotPlay()
	{
		string strSong = Path.Combine(Path.GetDirectoryName(Media.Message()), "one.wav");
		// The stand-in keeps aliases for the whole process: free the default one a display test may hold.
		new MCI("").Stop();
		using (Form host = new SmilTabHost.SmilTabHost())
		{
			host.Show();
			SmilTabControl tabs = Ui.Find<SmilTabControl>(host);
			Assert.True(tabs.Enabled);
			tabs.SelectedIndex = 2;
			Ui.Pump(200);
			Ui.Answer(Ui.Type(strSong, "Open"));
			Ui.Find<Button>(tabs.TabPages[2], b => b.Text == "...").PerformClick();
			Assert.Equal(strSong, tabs.strAudio);
			TextBox box = Ui.Find<TextBox>(tabs.TabPages[2]);
			Assert.Equal(strSong, box.Text);

			Button play = Ui.Find<Button>(tabs.TabPages[2], b => b.Text == "&Play that song");
			var texts = Ui.Answer(Ui.Press("OK"));
			string strPlayed = StdErr.Capture(play.PerformClick);
			Assert.StartsWith("Playing \"one.wav\" ...", texts[0]);
			Assert.Contains("play " + strSong, strPlayed);

			box.Text = strSong + ".gone";
			texts = Ui.Answer(Ui.Press("OK"));
			play.PerformClick();
			Assert.Equal("Cannot play \"one.wav.gone\".", texts[0]);
		}
	}
}
