using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

// Windows Forms keeps one message loop a thread, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the programs' modal dialogs as a user would: a Windows Forms timer runs inside the
/// dialog's own message loop, finds the new modal form, notes its message and presses a button.
/// </summary>
static class Ui
{
	public static List<string> Answer(params Action<Form>[] arAnswers)
	{
		List<string> arTexts = new List<string>();
		List<Form> arDone = new List<Form>();
		Timer timer = new Timer();
		timer.Interval = 100;
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
				if (f.Modal && !arDone.Contains(f))
				{
					arDone.Add(f);
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					arTexts.Add(text != null ? (string) text.GetValue(f) : f.Text);
					arAnswers[arTexts.Count - 1](f);
					if (arTexts.Count == arAnswers.Length)
						timer.Stop();
					return;
				}
		};
		timer.Start();
		return arTexts;
	}

	/// <summary>Presses the button whose label, without its access key, is strButton.</summary>
	public static Action<Form> Press(string strButton)
	{
		return f => Find<Button>(f, b => b.Text.Replace("&", "") == strButton).PerformClick();
	}

	/// <summary>Types into the dialog's text box, or the file name box of a file dialog, then presses.</summary>
	public static Action<Form> Type(string strText, string strButton)
	{
		return f =>
		{
			Control box = Find<Control>(f, c => c is TextBox || (c.GetType() == typeof(ComboBox) && ((ComboBox) c).DropDownStyle == ComboBoxStyle.DropDown));
			box.Text = strText;
			Press(strButton)(f);
		};
	}

	public static T Find<T>(Control parent, Predicate<T> match = null) where T : Control
	{
		foreach (Control c in parent.Controls)
		{
			if (c is T && (match == null || match((T) c)))
				return (T) c;
			T found = Find<T>(c, match);
			if (found != null)
				return found;
		}
		return null;
	}

	public static void Pump(int nMilliseconds)
	{
		DateTime end = DateTime.Now.AddMilliseconds(nMilliseconds);
		while (DateTime.Now < end)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
	}

	/// <summary>A fresh folder made the working directory, as a user starts a program beside its message.</summary>
	public static string Folder()
	{
		string strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(strDir);
		Environment.CurrentDirectory = strDir;
		return strDir;
	}
}

/// <summary>A message of two slides with its media, written into a fresh working folder.</summary>
static class Media
{
	public static string Message()
	{
		string strDir = Ui.Folder();
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(8, 8))
		{
			System.Drawing.Graphics.FromImage(bmp).Clear(System.Drawing.Color.Red);
			bmp.Save("pic.png", System.Drawing.Imaging.ImageFormat.Png);
		}
		File.WriteAllText("one.txt", "Hello");
		File.WriteAllText("one.wav", "RIFF");
		File.WriteAllText("two.wav", "RIFF");
		File.WriteAllText("msg.mms",
			"<smil><head><meta name='title' content='Trip'/><meta name='author' content='Ann'/>" +
			"<layout><root-layout width='120' height='200'/>" +
			"<region id='Pic' width='120' height='100' top='0' left='0'/>" +
			"<region id='Words' width='120' height='100' top='100' left='0'/></layout></head>" +
			"<body><par dur='2s'><text src='one.txt' region='Words'/><img src='pic.png' region='Pic'/><audio src='one.wav'/></par>" +
			"<par dur='3s'><audio src='two.wav'/></par></body></smil>");
		return Path.Combine(strDir, "msg.mms");
	}
}

/// <summary>Reads the handheld display as its user sees it, and drives its mouse.</summary>
static class Pda
{
	/// <summary>The zero-based slide shown, the one the display's "Slide N of M" names.</summary>
	public static int Page(PDADisplay.PDA_Display display)
	{
		return (int) typeof(PDADisplay.PDA_Display).GetField("nCurrentPageNumber", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(display);
	}

	/// <summary>Raises MouseDown (or MouseMove) at x, y given as fractions of the display's size.</summary>
	public static void Mouse(Control c, string strEvent, double x, double y)
	{
		MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, (int) (x * c.Width), (int) (y * c.Height), 0);
		typeof(Control).GetMethod("On" + strEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
		Ui.Pump(100);
	}

	/// <summary>The colour at the middle of the test message's picture region (top half of the screen).</summary>
	public static System.Drawing.Color PictureColor(PDADisplay.PDA_Display display)
	{
		System.Drawing.Bitmap image = display.GetPDAImage();
		return image.GetPixel(image.Width / 2, image.Height / 4 + 27);
	}

	public static void Left(Control c) { Mouse(c, "MouseDown", 0.05, 0.05); }
	public static void Right(Control c) { Mouse(c, "MouseDown", 0.95, 0.05); }

	/// <summary>Opens the display's Menu and picks the item drawn at nY (Pictures 50, Sounds 80, Auto Sliding 120).</summary>
	public static void Menu(Control c, int nY)
	{
		Mouse(c, "MouseDown", 0.05, 0.97);
		Mouse(c, "MouseDown", 0.5, (nY + 10) / 200.0);
	}
}

/// <summary>What native code (the winmm stand-in) writes to stderr while an action runs.</summary>
static class StdErr
{
	[DllImport("libc")] static extern int dup(int fd);
	[DllImport("libc")] static extern int dup2(int fdOld, int fdNew);
	[DllImport("libc")] static extern int open(string strPath, int nFlags, int nMode);
	[DllImport("libc")] static extern int close(int fd);

	public static string Capture(Action action)
	{
		string strFile = Path.GetTempFileName();
		int fdSaved = dup(2), fd = open(strFile, 1, 0);
		dup2(fd, 2);
		close(fd);
		try { action(); }
		finally { dup2(fdSaved, 2); close(fdSaved); }
		return File.ReadAllText(strFile);
	}
}
