using System.IO;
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
