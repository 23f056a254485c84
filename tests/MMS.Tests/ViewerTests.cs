/*
 * Drives the MMS viewer, a handheld-style PDA_Display, through its File menu and by mouse events
 * placed at fractions of the display's size. Receive queues the file dialog answer, clicks File
 * item 0 and pumps so the message loads and its first slide draws; sound playback appears as play
 * lines on stderr. Tests check the current page, the picture region's colour and the display's
 * Pictures, Sounds and AutoSlide switches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PDADisplay;
using Xunit;

public class ViewerTests
{
	static MMS_Viewer.MMS_Viewer Start()
	{
		MMS_Viewer.MMS_Viewer viewer = new MMS_Viewer.MMS_Viewer();
		Ui.Pump(200);
		return viewer;
	}

	static PDA_Display Display(Form viewer) { return Ui.Find<PDA_Display>(viewer); }

	/// <summary>
	/// Extra answers follow the file dialog in order, so arTexts[1] is the first message after it.
	/// </summary>
	static List<string> Receive(Form viewer, string strFile, params Action<Form>[] arMore)
	{
		List<Action<Form>> arAnswers = new List<Action<Form>>(arMore);
		arAnswers.Insert(0, Ui.Type(strFile, "Open"));
		List<string> arTexts = Ui.Answer(arAnswers.ToArray());
		viewer.Menu.MenuItems[0].MenuItems[0].PerformClick();
		Ui.Pump(300);
		return arTexts;
	}

	[Fact]
	public void StartShowsNoSlides()
	{
		using (Form viewer = Start())
		{
			Assert.Equal("MMS Viewer", viewer.Text);
			Assert.Empty(Display(viewer).smilDocument.arSlides);
		}
	}

	[Fact]
	public void ReceiveShowsFirstSlideOrRefusesBadFile()
	{
		string strFile = Media.Message();
		using (Form viewer = Start())
		{
			string strPlayed = StdErr.Capture(() => Receive(viewer, strFile));
			PDA_Display display = Display(viewer);
			Assert.Equal(2, display.smilDocument.arSlides.Length);
			Assert.Equal(0, Pda.Page(display));
			Assert.Equal(Color.Red.ToArgb(), Pda.PictureColor(display).ToArgb());
			Assert.Contains("play one.wav", strPlayed);
			// Redrawing the same slide must not start its sound again.
			Assert.DoesNotContain("play", StdErr.Capture(display.Refresh));

			// A text file is refused with a message ending in its path.
			List<string> arTexts = Receive(viewer, Path.Combine(Path.GetDirectoryName(strFile), "one.txt"), Ui.Press("OK"));
			Assert.EndsWith("one.txt is not a valid MMS File", arTexts[1]);
		}
	}

	[Fact]
	public void ArrowsStepAndStopAtEnds()
	{
		using (Form viewer = Start())
		{
			Receive(viewer, Media.Message());
			PDA_Display display = Display(viewer);
			Bitmap image = display.GetPDAImage();
			// Hovering over the right arrow on the first slide draws it dark red.
			Pda.Mouse(display, "MouseMove", 0.95, 0.05);
			Assert.Equal(Color.DarkRed.ToArgb(), image.GetPixel(image.Width - 15, 10).ToArgb());
			// Left on the first slide stays at page 0.
			Pda.Left(display);
			Assert.Equal(0, Pda.Page(display));
			// Two right clicks step only once, to the last slide, playing two.wav without
			// replaying one.wav.
			string strPlayed = StdErr.Capture(() => { Pda.Right(display); Pda.Right(display); });
			Assert.Equal(1, Pda.Page(display));
			Assert.Contains("play two.wav", strPlayed);
			Assert.DoesNotContain("one.wav", strPlayed);
			// On the last slide the same hover draws the arrow black.
			Pda.Mouse(display, "MouseMove", 0.95, 0.05);
			Assert.Equal(Color.Black.ToArgb(), image.GetPixel(image.Width - 15, 10).ToArgb());
			Pda.Left(display);
			Assert.Equal(0, Pda.Page(display));
		}
	}

	[Fact]
	public void MenuTogglesPicturesAndSounds()
	{
		using (Form viewer = Start())
		{
			Receive(viewer, Media.Message());
			PDA_Display display = Display(viewer);
			// The item at y 50 turns Pictures off; after a redraw the red picture is gone.
			Pda.Menu(display, 50);
			display.Refresh();
			Assert.False(display.Pictures);
			Assert.NotEqual(Color.Red.ToArgb(), Pda.PictureColor(display).ToArgb());

			// The item at y 80 turns Sounds off, so stepping plays nothing.
			Pda.Menu(display, 80);
			Assert.False(display.Sounds);
			Assert.DoesNotContain("play", StdErr.Capture(() => Pda.Right(display)));
		}
	}

	[Fact]
	public void AutoSlidingStepsByDurationAndStopsAtLast()
	{
		string strFile = Media.Message();
		// Both slides shortened to 0.5 s.
		File.WriteAllText(strFile, File.ReadAllText(strFile).Replace("'2s'", "'0.5s'").Replace("'3s'", "'0.5s'"));
		using (Form viewer = Start())
		{
			Receive(viewer, strFile);
			PDA_Display display = Display(viewer);
			// The step waits for the display's own thread.
			System.Threading.Thread.Sleep(1200);
			// Sleeping without pumping leaves page 0, so the advance happens only once the message
			// loop runs.
			Assert.Equal(0, Pda.Page(display));
			Ui.Pump(1200);
			Assert.Equal(1, Pda.Page(display));
			// It stays on the last slide instead of wrapping.
			Ui.Pump(800);
			Assert.Equal(1, Pda.Page(display));

			// The item at y 120 turns auto sliding off, so after stepping back the page stays at
			// 0.
			Pda.Menu(display, 120);
			Assert.False(display.AutoSlide);
			Ui.Pump(1000);
			Pda.Left(display);
			Ui.Pump(800);
			Assert.Equal(0, Pda.Page(display));
		}
	}

	[Fact]
	public void QuitButtonAndMenuCloseViewer()
	{
		Form viewer = Start();
		// A click near the bottom-right corner is the quit button.
		Pda.Mouse(Display(viewer), "MouseDown", 0.95, 0.97);
		Assert.True(viewer.IsDisposed);

		viewer = Start();
		// File item 2 also closes the viewer.
		viewer.Menu.MenuItems[0].MenuItems[2].PerformClick();
		Ui.Pump(100);
		Assert.True(viewer.IsDisposed);
	}

	[Fact]
	public void SmallerMessageAfterLastSlideShowsItsOwnSlide()
	{
		string strFile = Media.Message();
		string strSmall = strFile.Replace("msg.mms", "small.mms");
		// small.mms drops the second par, leaving one slide.
		File.WriteAllText(strSmall, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(strFile), "<par dur='3s'>.*</par>", ""));
		using (Form viewer = Start())
		{
			Receive(viewer, strFile);
			PDA_Display display = Display(viewer);
			// Moves to page 1 before loading the one-slide message, which must reset to page 0.
			Pda.Right(display);
			Receive(viewer, strSmall);
			Assert.Single(display.smilDocument.arSlides);
			Assert.Equal(0, Pda.Page(display));
		}
	}

	[Fact]
	public void SlideWithoutDurationIsShownAndNotAdvanced()
	{
		string strFile = Media.Message();
		// Without dur the first slide's duration is 0; the viewer shows it and never advances.
		File.WriteAllText(strFile, File.ReadAllText(strFile).Replace(" dur='2s'", ""));
		using (Form viewer = Start())
		{
			Receive(viewer, strFile);
			PDA_Display display = Display(viewer);
			Ui.Pump(500);
			Assert.Equal(0, Pda.Page(display));
			Assert.Equal(Color.Red.ToArgb(), Pda.PictureColor(display).ToArgb());
		}
	}
}
