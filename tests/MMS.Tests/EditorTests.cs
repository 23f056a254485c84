/*
 * Drives the MMS editor window through its menus as a user would, then checks the tree, the Smil
 * document held by the PDA_Display preview and the texts of the dialogs it shows. Each test starts
 * an editor with Start and clicks menu items by position, as (menu, item), so reordering the
 * editor's menus shifts these indices. Dialog answers are queued with Ui.Answer before the click
 * that opens them, because a modal dialog blocks the click until an answer closes it. Tree and
 * Shown read the SmilTree and the preview's document.
 */
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MMS;
using PDADisplay;
using Xunit;

public class EditorTests
{
	/// <summary>
	/// Shows a fresh editor and pumps messages for 200 ms so its tree and preview exist before a
	/// test reads them.
	/// </summary>
	static Editor Start()
	{
		Editor editor = new Editor();
		editor.Show();
		Ui.Pump(200);
		return editor;
	}

	/// <summary>
	/// Clicks item nItem of top-level menu nMenu, then pumps 200 ms so redraws and preview updates
	/// caused by the click have run before asserts.
	/// </summary>
	static void Click(Editor editor, int nMenu, int nItem)
	{
		editor.Menu.MenuItems[nMenu].MenuItems[nItem].PerformClick();
		Ui.Pump(200);
	}

	static SmilTree Tree(Editor editor) { return Ui.Find<SmilTree>(editor); }
	static Smil Shown(Editor editor) { return Ui.Find<PDA_Display>(editor).smilDocument; }

	/// <summary>
	/// Checks the message a new editor holds: Properties and one slide in the tree, regions Image
	/// and Text, and one 5-second slide. The five numbers are Image's width and height, then Text's
	/// width, height and top; Text's top equals Image's height, 133, so the text region starts
	/// where the picture ends.
	/// </summary>
	static void AssertDefault(Editor editor)
	{
		SmilTree tree = Tree(editor);
		Assert.Equal(2, tree.Nodes.Count);
		Assert.Equal(new[] { "Properties", "Slide 1" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text });
		Smil smil = Shown(editor);
		Assert.Equal(new[] { "Image", "Text" }, smil.GetRegions());
		Assert.Equal(new[] { 120, 133, 120, 66, 133 }, new[] { smil.arRegions[0].nWidth, smil.arRegions[0].nHeight, smil.arRegions[1].nWidth, smil.arRegions[1].nHeight, smil.arRegions[1].nTop });
		Assert.Single(smil.arSlides);
		Assert.Equal(5.0, smil.arSlides[0].dDuration);
	}

	/// <summary>
	/// Queues the file dialog's answer, typing strFile, ahead of any answers in arMore for later
	/// dialogs, then clicks File item 1. The returned texts follow dialog order, so index 0 is the
	/// file dialog and index 1 the first message after it.
	/// </summary>
	static System.Collections.Generic.List<string> Open(Editor editor, string strFile, params System.Action<Form>[] arMore)
	{
		var texts = Ui.Answer(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Prepend(arMore, Ui.Type(strFile, "Open"))));
		Click(editor, 0, 1);
		return texts;
	}

	[Fact]
	public void StartShowsDefaultMessage()
	{
		using (Editor editor = Start())
			AssertDefault(editor);
	}

	[Fact]
	public void OpenShowsFileAndNewBringsBackDefault()
	{
		string strFile = Media.Message();
		using (Editor editor = Start())
		{
			Open(editor, strFile);
			Assert.Equal("MMS Editor - msg.mms", editor.Text);
			Smil smil = Shown(editor);
			Assert.Equal(new[] { "Trip", "Ann" }, new[] { smil.strTitle, smil.strAuthor });
			Assert.Equal(new[] { "Pic", "Words" }, smil.GetRegions());
			// The test message has two slides, so the tree holds Properties, Slide 1 and Slide 2.
			Assert.Equal("Slide 2", Tree(editor).Nodes[2].Text);
			Assert.Equal("one.txt", smil.arSlides[0].strUrlText);

			// A file cut off after <head> fails to open; the editor must report it and keep the
			// message already loaded, with its title, regions and three tree nodes.
			string strBad = strFile.Replace("msg.mms", "bad.mms");
			File.WriteAllText(strBad, "<smil><head>");
			var texts = Open(editor, strBad, Ui.Press("OK"));
			Assert.Contains("not closed", texts[1]);
			Assert.Equal("MMS Editor - msg.mms", editor.Text);
			Assert.Equal(new[] { "Pic", "Words" }, Shown(editor).GetRegions());
			Assert.Equal(3, Tree(editor).Nodes.Count);

			// File item 0 is New, which restores the default message.
			Click(editor, 0, 0);
			AssertDefault(editor);
		}
	}

	[Fact]
	public void SaveAsWritesEditsThatOpenReads()
	{
		string strFile = Media.Message();
		using (Editor editor = Start())
		{
			Open(editor, strFile);
			// Edit item 0 adds a third slide before saving, and that slide reads back with the
			// 5-second default duration.
			Click(editor, 1, 0);
			string strSaved = Path.Combine(Path.GetDirectoryName(strFile), "saved.mms");
			Ui.Answer(Ui.Type(strSaved, "Save"));
			Click(editor, 0, 2);

			Smil smil = new Smil();
			smil.Deserialize(strSaved);
			Assert.Equal(3, smil.arSlides.Length);
			Assert.Equal("Trip", smil.strTitle);
			Assert.Equal("two.wav", smil.arSlides[1].strUrlAudio);
			// The second slide of the test message has only audio, so its text URL reads back as
			// null.
			Assert.Null(smil.arSlides[1].strUrlText);
			Assert.Equal(5.0, smil.arSlides[2].dDuration);
		}
	}

	[Fact]
	public void QuitClosesWindow()
	{
		Editor editor = Start();
		// Sends Ctrl+X straight into the form's key processing; the window must stay open after
		// it. File item 7 then closes and disposes it.
		typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { Message.Create(editor.Handle, 0x100, System.IntPtr.Zero, System.IntPtr.Zero), Keys.Control | Keys.X });
		Assert.False(editor.IsDisposed);
		Click(editor, 0, 7);
		Assert.True(editor.IsDisposed);
	}

	[Fact]
	public void NewSlideAddsSlide2()
	{
		using (Editor editor = Start())
		{
			Click(editor, 1, 0);
			// The new slide follows Slide 1 as tree node 2, puts text in Text and image in Image,
			// and the preview stays on slide 0.
			Assert.Equal("Slide 2", Tree(editor).Nodes[2].Text);
			Smil smil = Shown(editor);
			Assert.Equal(new[] { "Text", "Image" }, new[] { smil.arSlides[1].strTextRegionID, smil.arSlides[1].strImageRegionID });
			Assert.Equal(5.0, smil.arSlides[1].dDuration);
			Assert.Equal(0, Pda.Page(Ui.Find<PDA_Display>(editor)));
		}
	}

	[Fact]
	public void NewRegionAddsNamedRegionOrSaysNoneCreated()
	{
		using (Editor editor = Start())
		{
			// Queued before the click: the region name prompt gets Logo and OK.
			Ui.Answer(Ui.Type("Logo", "OK"));
			Click(editor, 1, 1);
			// The new region is added after the existing Properties children, at index 5.
			TreeNode tnRegion = Tree(editor).Nodes[0].Nodes[5];
			Assert.Equal("Region Logo", tnRegion.Text);
			// ParseTree rebuilds a Smil from the tree, so this checks what the tree holds rather
			// than the preview.
			Smil smil = Tree(editor).ParseTree();
			Assert.Equal(new[] { 120, 200, 0, 0 }, new[] { smil.arRegions[2].nWidth, smil.arRegions[2].nHeight, smil.arRegions[2].nTop, smil.arRegions[2].nLeft });

			// Cancelling the name prompt leads to a second dialog, answered with OK, whose text is
			// texts[1]; the region count stays at three.
			var texts = Ui.Answer(Ui.Press("Cancel"), Ui.Press("OK"));
			Click(editor, 1, 1);
			Assert.Equal("No new region created.", texts[1]);
			Assert.Equal(3, Tree(editor).ParseTree().arRegions.Length);
		}
	}

	[Fact]
	public void DeleteSlideNeedsSelectedSlideAndYes()
	{
		using (Editor editor = Start())
		{
			Click(editor, 1, 0);
			SmilTree tree = Tree(editor);
			// With Properties selected instead of a slide, Delete Slide (Edit item 3) only reports
			// that no slide is selected.
			tree.SelectedNode = tree.Nodes[0];
			var texts = Ui.Answer(Ui.Press("OK"));
			Click(editor, 1, 3);
			Assert.Equal("No slide selected.", texts[0]);

			tree.SelectedNode = tree.Nodes[2];
			// Answering No to the confirmation keeps all three top nodes.
			Ui.Answer(Ui.Press("No"));
			Click(editor, 1, 3);
			Assert.Equal(3, tree.Nodes.Count);

			tree.SelectedNode = tree.Nodes[2];
			texts = Ui.Answer(Ui.Press("Yes"));
			Click(editor, 1, 3);
			Assert.Equal("Are you sure to delete Slide 2?", texts[0]);
			Assert.Equal(2, tree.Nodes.Count);
		}
	}

	[Fact]
	public void DeleteRegionNeedsSelectedRegionAndYes()
	{
		using (Editor editor = Start())
		{
			SmilTree tree = Tree(editor);
			// With nothing selected, Delete Region (Edit item 4) only reports.
			tree.SelectedNode = null;
			var texts = Ui.Answer(Ui.Press("OK"));
			Click(editor, 1, 4);
			Assert.Equal("No region selected.", texts[0]);

			// Properties child 3 is the Image region.
			tree.SelectedNode = tree.Nodes[0].Nodes[3];
			Ui.Answer(Ui.Press("No"));
			Click(editor, 1, 4);
			Assert.Equal(new[] { "Image", "Text" }, tree.ParseTree().GetRegions());

			tree.SelectedNode = tree.Nodes[0].Nodes[3];
			Ui.Answer(Ui.Press("Yes"));
			Click(editor, 1, 4);
			Assert.Equal(new[] { "Text" }, tree.ParseTree().GetRegions());
		}
	}

	[Fact]
	public void AboutShowsCopyright()
	{
		using (Editor editor = Start())
		{
			var texts = Ui.Answer(Ui.Press("OK"));
			Click(editor, 2, 0);
			Assert.StartsWith("(C)opyrights 2002", texts[0]);
		}
	
	}

	/// <summary>
	/// Selects Properties first so that selecting node is always a change of selection and raises
	/// the editor's prompt, queues that prompt's answer, then selects node and pumps 300 ms for the
	/// edit to apply.
	/// </summary>
	static void Edit(SmilTree tree, TreeNode node, System.Action<Form> answer)
	{
		tree.SelectedNode = tree.Nodes[0];
		Ui.Answer(answer);
		tree.SelectedNode = node;
		Ui.Pump(300);
	}

	[Fact]
	public void EditingTreeValues()
	{
		string strFile = Media.Message();
		using (Editor editor = Start())
		{
			SmilTree tree = Tree(editor);
			TreeNode tnProp = tree.Nodes[0], tnSlide = tree.Nodes[1];
			Edit(tree, tnProp.Nodes[0], Ui.Type("My trip", "OK"));
			// An empty author is shown as (empty) in the tree but kept as an empty string in the
			// document.
			Edit(tree, tnProp.Nodes[1], Ui.Type("", "OK"));
			Assert.Equal("(empty)", tnProp.Nodes[1].Nodes[0].Text);
			// Child 3 of Properties is the Image region; its first child is its width.
			Edit(tree, tnProp.Nodes[3].Nodes[0], Ui.Type("60", "OK"));
			Edit(tree, tnSlide.Nodes[0], Ui.Type("2.5", "OK"));
			// Picking the image file stores only its file name, pic.png, as asserted below.
			Edit(tree, tnSlide.Nodes[2].Nodes[0], Ui.Type(strFile.Replace("msg.mms", "pic.png"), "Open"));
			// The region editor lists the region IDs in a combo box; choosing Text moves the
			// slide's image into the Text region.
			Edit(tree, tnSlide.Nodes[2].Nodes[1], f =>
			{
				ComboBox cb = Ui.Find<ComboBox>(f);
				Assert.Equal(new object[] { "Image", "Text" }, new System.Collections.ArrayList(cb.Items).ToArray());
				cb.SelectedItem = "Text";
				Ui.Press("OK")(f);
			});

			Smil smil = Shown(editor);
			Assert.Equal(new[] { "My trip", "" }, new[] { smil.strTitle, smil.strAuthor });
			Assert.Equal(60, smil.arRegions[0].nWidth);
			Assert.Equal(2.5, smil.arSlides[0].dDuration);
			Assert.Equal(new[] { "pic.png", "Text" }, new[] { smil.arSlides[0].strUrlImage, smil.arSlides[0].strImageRegionID });
		}
	}

	[Fact]
	public void BadNumbersAreRefused()
	{
		using (Editor editor = Start())
		{
			SmilTree tree = Tree(editor);
			tree.SelectedNode = tree.Nodes[0];
			// Four answers in order: a non-numeric width, OK on the integer error, a non-numeric
			// duration, OK on the double error; texts[1] and texts[3] are the two errors.
			var texts = Ui.Answer(Ui.Type("wide", "OK"), Ui.Press("OK"), Ui.Type("long", "OK"), Ui.Press("OK"));
			tree.SelectedNode = tree.Nodes[0].Nodes[2].Nodes[0];
			Ui.Pump(300);
			tree.SelectedNode = tree.Nodes[1].Nodes[0];
			Ui.Pump(300);
			Assert.Equal("Please enter a valid integer value.", texts[1]);
			Assert.Equal("Please enter a valid double value.", texts[3]);
			Smil smil = tree.ParseTree();
			// Refused values leave width 120 and duration 5.0 as they were.
			Assert.Equal(120, smil.nWidth);
			Assert.Equal(5.0, smil.arSlides[0].dDuration);
		}
	}

	[Fact]
	public void DeletingShownSlideKeepsPreviewOnOwnSlide()
	{
		using (Editor editor = Start())
		{
			// Adds Slide 2 and steps the preview onto it, then deletes it; the preview must fall
			// back to page 0 with a one-slide document.
			Click(editor, 1, 0);
			PDA_Display display = Ui.Find<PDA_Display>(editor);
			Pda.Right(display);
			SmilTree tree = Tree(editor);
			tree.SelectedNode = tree.Nodes[2];
			Ui.Answer(Ui.Press("Yes"));
			Click(editor, 1, 3);
			display.Refresh();
			Assert.Equal(0, Pda.Page(display));
			tree.SelectedNode = tree.Nodes[0];
			Assert.Single(display.smilDocument.arSlides);
		}
	}

	[Fact]
	public void PreviewShowsSelectedMessageAndAutoAdvances()
	{
		string strFile = Media.Message();
		// Shortens the first slide from 2 s to 0.5 s so auto-advance falls within the 1200 ms
		// pump.
		File.WriteAllText(strFile, File.ReadAllText(strFile).Replace("'2s'", "'0.5s'"));
		using (Editor editor = Start())
		{
			// Playback is reported on stderr, so capturing it while opening shows the first
			// slide's sound started.
			string strPlayed = StdErr.Capture(() => Open(editor, strFile));
			PDA_Display display = Ui.Find<PDA_Display>(editor);
			// The red picture must appear in the preview's picture region.
			Assert.Equal(System.Drawing.Color.Red.ToArgb(), Pda.PictureColor(display).ToArgb());
			Assert.Contains("play one.wav", strPlayed);
			Ui.Pump(1200);
			Assert.Equal(1, Pda.Page(display));
		}
	}
}
