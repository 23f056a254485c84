/*
 * Checks that File item 4 prints after a Yes confirmation, by waiting for one new PDF under
 * HOME/PDF, and that File item 5 opens a print preview with a document attached.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MMS;
using Xunit;

/// <summary>The printer is the cups-pdf queue that .ci/run (and the README) make the default.</summary>
public class PrintTests
{
	[Fact]
	public void PrintWritesPreviewToPdf()
	{
		string strOut = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
		Directory.CreateDirectory(strOut);
		int nBefore = Directory.GetFiles(strOut, "*.pdf").Length;
		using (Editor editor = new Editor())
		{
			editor.Show();
			var texts = Ui.Answer(Ui.Press("Yes"));
			editor.Menu.MenuItems[0].MenuItems[4].PerformClick();
			Assert.Equal("Are you sure to print the current slide ?", texts[0]);
		}
		// Polls every 100 ms for up to 10 seconds, since the print job finishes outside the test.
		for (int i = 0; i < 100 && Directory.GetFiles(strOut, "*.pdf").Length == nBefore; i++)
			System.Threading.Thread.Sleep(100);
		Assert.Equal(nBefore + 1, Directory.GetFiles(strOut, "*.pdf").Length);
	}

	[Fact]
	public void PrintPreviewShowsThePage()
	{
		using (Editor editor = new Editor())
		{
			editor.Show();
			PrintPreviewControl preview = null;
			// The preview dialog is modal, so the answer keeps its control, pumps so the page
			// renders, and closes it to let the click return.
			Ui.Answer(f => { preview = Ui.Find<PrintPreviewControl>(f); Ui.Pump(500); f.Close(); });
			editor.Menu.MenuItems[0].MenuItems[5].PerformClick();
			Assert.NotNull(preview.Document);
		}
	}
}
