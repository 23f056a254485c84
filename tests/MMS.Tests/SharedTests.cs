/*
 * Tests the shared MMS library without the editor: building Smil messages, saving and reading
 * them, removing slides and regions, and MCI playback, plus the SmilTabControl as hosted by the
 * example program. Empty URLs written by the Slide helper read back as null.
 */
using System.IO;
using System.Windows.Forms;
using MMS;
using Xunit;

public class SharedTests
{
	/// <summary>
	/// Builds a slide with empty text and image URLs and the given audio and duration.
	/// </summary>
	static Smil.Slide Slide(string strAudio, double dDuration)
	{
		Smil.Slide slide = new Smil.Slide();
		slide.strUrlText = slide.strUrlImage = "";
		slide.strUrlAudio = strAudio;
		slide.dDuration = dDuration;
		return slide;
	}

	[Fact]
	public void SmilSerializesAndDeserializesAMessage()
	{
		Smil smil = new Smil();
		smil.strTitle = "Trip";
		smil.strAuthor = "Ann";
		Smil.Region region = new Smil.Region();
		region.strID = "Pic";
		region.nWidth = 120; region.nHeight = 90; region.nTop = 10; region.nLeft = 5;
		smil.AddRegion(region);
		Smil.Slide slide = Slide("", 2.5);
		slide.strUrlImage = "pic.png";
		slide.strImageRegionID = "Pic";
		smil.AddSlide(slide);
		smil.AddSlide(Slide("two.wav", 3));
		// Ui.Folder also makes the new folder the working directory.
		string strFile = Path.Combine(Ui.Folder(), "out.mms");
		Smil back = new Smil();
		// Saved and loaded where a comma is the decimal separator.
		System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
		System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		try
		{
			smil.Serialize(strFile);
			back.Deserialize(strFile);
		}
		finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
		// The duration must be written with a dot, 2.5s, even though this culture formats it as
		// 2,5.
		Assert.Contains("dur=\"2.5s\"", File.ReadAllText(strFile));
		Assert.Equal(new[] { "Trip", "Ann" }, new[] { back.strTitle, back.strAuthor });
		// The root layout size reads back as 120 by 200 though the test never set it.
		Assert.Equal(new[] { 120, 200 }, new[] { back.nWidth, back.nHeight });
		Assert.Equal(smil.arRegions, back.arRegions);
		Assert.Equal(new[] { "pic.png", "Pic", null, null }, new[] { back.arSlides[0].strUrlImage, back.arSlides[0].strImageRegionID, back.arSlides[0].strUrlText, back.arSlides[0].strUrlAudio });
		Assert.Equal(new[] { 2.5, 3 }, new[] { back.arSlides[0].dDuration, back.arSlides[1].dDuration });
		Assert.Equal("two.wav", back.arSlides[1].strUrlAudio);
	}

	[Fact]
	public void SmilDeserializeDefaultsForMissingSizeAndDuration()
	{
		string strFile = Path.Combine(Ui.Folder(), "bare.mms");
		File.WriteAllText(strFile, "<smil><head><layout/></head><body><par><audio src='a.wav'/></par></body></smil>");
		Smil smil = new Smil();
		smil.Deserialize(strFile);
		Assert.Equal(new[] { 160, 120 }, new[] { smil.nWidth, smil.nHeight });
		Assert.Equal(0, smil.arSlides[0].dDuration);
		Assert.Empty(smil.GetRegions());
	}

	[Fact]
	public void SmilRemovesSlidesAndRegionsKeepingOrder()
	{
		Smil smil = new Smil();
		foreach (string strName in new[] { "a", "b", "c", "d" })
		{
			smil.AddSlide(Slide(strName, 1));
			Smil.Region region = new Smil.Region();
			region.strID = strName;
			smil.AddRegion(region);
		}
		// RemoveSlide takes an index into the current list: removing 1 drops b, leaving a, c, d,
		// so removing 2 then drops d.
		smil.RemoveSlide(1);
		smil.RemoveSlide(2);
		Assert.Equal(new[] { "a", "c" }, System.Array.ConvertAll(smil.arSlides, s => s.strUrlAudio));
		// RemoveRegion takes an ID, not an index.
		smil.RemoveRegion("a");
		smil.RemoveRegion("c");
		Assert.Equal(new[] { "b", "d" }, smil.GetRegions());
	}

	[Fact]
	public void MciPlaysPausesAndStopsAFileAndNamesErrors()
	{
		string strFile = Path.Combine(Path.GetDirectoryName(Media.Message()), "one.wav");
		MCI mci = new MCI(strFile, "SharedTest");
		// Play, pause and stop each return 0 on success; playing again after stop returns nonzero.
		Assert.Equal(new[] { 0, 0, 0 }, new[] { mci.Play(), mci.Pause(), mci.Stop() });
		Assert.NotEqual(0, mci.Play());

		// A file that does not exist gives a nonzero code that GetError turns into a message.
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
			// Tab 2 is the audio page: its ... button opens a file dialog and its play button
			// reports through a message box.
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
			// The message names only one.wav, while playback receives the full path.
			Assert.StartsWith("Playing \"one.wav\" ...", texts[0]);
			Assert.Contains("play " + strSong, strPlayed);

			box.Text = strSong + ".gone";
			texts = Ui.Answer(Ui.Press("OK"));
			play.PerformClick();
			Assert.Equal("Cannot play \"one.wav.gone\".", texts[0]);
		}
	}
}
