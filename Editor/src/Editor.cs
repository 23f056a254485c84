/*
 * A Windows Forms editor for a message made of slides and regions, with a SmilTree on the left, a
 * PDA_Display preview docked on the right, and menus for file, print and slide or region edits.
 * The smil field is the shared model. Most edit handlers change smil, push it into the tree with
 * ShowSmil, then call UpdatePreview, which rebuilds smil from the tree with ParseTree and hands
 * that instance to the display. Between edits the tree is therefore what counts, and a change made
 * to smil without a following ShowSmil is replaced by whatever the tree holds at the next
 * UpdatePreview or save.
 */
using System;											// EventArgs
using System.IO;										// Path
using System.Windows.Forms;								// Form, MainMenu, MenuItem, TextBox, Button, MessageBox
using System.Drawing;									// Size
using System.Drawing.Printing;							// PrintDocument, PrintDocument.PrintPageEventArgs
using PDADisplay;										// PDA_Display




namespace MMS
{
  public class Editor : Form
  {
    const string strCaption = "MMS Editor";
    /// <summary>
    /// Source that UpdatePreview and OnSave rebuild smil from, so it must be refreshed with
    /// ShowSmil after every change to smil.
    /// </summary>
    SmilTree tree = null;
    /// <summary>
    /// Replaced by a fresh tree.ParseTree() result in UpdatePreview and OnSave, so any reference
    /// kept to an earlier instance goes stale.
    /// </summary>
    Smil smil = null;
    PDA_Display display = null;
    
    public Editor()
    {
      smil = new Smil();

      this.Text = strCaption;
      this.Size = new Size(600,400);

      // The Fill control is added before the right-docked splitter and display, so it gets only
      // the width left after they are laid out.
      tree = new SmilTree();
      tree.Parent = this;
      tree.Dock = DockStyle.Fill;
      // Every change of selection in the tree reparses it and redraws the preview.
      tree.AfterSelect += new TreeViewEventHandler(UpdateDisplay);

      Splitter s = new Splitter();
      s.Parent = this;
      s.Dock = DockStyle.Right;
      // MinExtra keeps at least 50 pixels for the tree, and MinSize keeps at least 300 for the
      // display being resized.
      s.MinExtra = 50;
      s.MinSize = 300;

      display = new PDA_Display(this,false);
      display.Parent = this;
      display.Dock = DockStyle.Right;
      s.SplitPosition = 50;


      MenuItem menuFile = new MenuItem("&File", new MenuItem[]
		  {
            new MenuItem("&New",             new EventHandler(OnNew), Shortcut.CtrlN),
			new MenuItem("&Open...",         new EventHandler(OnOpen), Shortcut.CtrlO),
            new MenuItem("&Save as...",      new EventHandler(OnSave), Shortcut.CtrlS),
            new MenuItem("-"),
            new MenuItem("&Print",           new EventHandler(OnPrint), Shortcut.CtrlP),
            new MenuItem("Print Preview",    new EventHandler(OnPrintPreview)),
            new MenuItem("-"),
			new MenuItem("&Quit",            new EventHandler(OnQuit), Shortcut.CtrlQ)
		  }
		  );

      MenuItem menuEdit = new MenuItem("&Edit", new MenuItem[]
		  {
			new MenuItem("&New Slide",       new EventHandler(OnNewSlide), Shortcut.CtrlF2),
			new MenuItem("&New Region",      new EventHandler(OnNewRegion), Shortcut.CtrlF3),
            new MenuItem("-"),
			new MenuItem("&Delete Slide",    new EventHandler(OnDeleteSlide), Shortcut.CtrlShiftF2),
            new MenuItem("&Delete Region",   new EventHandler(OnDeleteRegion), Shortcut.CtrlShiftF3)
		  }
		  );

	    MenuItem menuHelp = new MenuItem("&About", new MenuItem[] 
		  {
			new MenuItem("&About...",        new EventHandler(OnAbout), Shortcut.F1)
		  }
          );

        this.Menu = new MainMenu(new MenuItem[]
		  {
            menuFile,
            menuEdit,
            menuHelp
          }
          );
      
        // Runs last because it calls tree.ShowSmil and UpdatePreview, which need the tree and the
        // display created above.
        ResetSmil();
    }

    void OnPrint(object sender, EventArgs e)
    {
        // The default button is No, so pressing Enter cancels the print.
        if (MessageBox.Show("Are you sure to print the current slide ?", "Print",MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            return;

        try
        {
            PrintDocument printDoc = new PrintDocument();
            printDoc.PrintPage += new PrintPageEventHandler(OnPrintPage);
            // Prints straight to the default printer with no printer dialog; OnPrintPage supplies
            // the page content.
            printDoc.Print();
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "An error occurred while printing", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }

    void OnPrintPage(object sender, PrintPageEventArgs ev)
    {
        // Draws whatever slide the preview currently shows, at its pixel size from the top left
        // corner, as a single page.
        ev.Graphics.DrawImageUnscaled(display.GetPDAImage(),0,0);
        ev.HasMorePages = false;
    }

    void OnPrintPreview(object sender, EventArgs e)
    {
        // Uses the same OnPrintPage as real printing, so the preview matches the printed page;
        // both objects are disposed once the modal dialog closes.
        PrintPreviewDialog dlg = new PrintPreviewDialog();
        PrintDocument printPreviewDoc = new PrintDocument();

        printPreviewDoc.PrintPage += new PrintPageEventHandler(OnPrintPage);
        dlg.Document = printPreviewDoc;
        dlg.ShowDialog();
        dlg.Dispose();
        printPreviewDoc.Dispose();
    }


    void OnNew(object obj, EventArgs args)
    {
        ResetSmil();
    }

    /// <summary>
    /// Builds the default one-slide message. Example: with a screen height of 120 the Image region
    /// gets 120*2/3=80 and the Text region gets 40 starting at top 80. Integer arithmetic
    /// can leave one row uncovered when the height is not a multiple of 3.
    /// </summary>
    void ResetSmil()
    {
        // Replaces the whole model, discarding all earlier slides and regions.
        smil = new Smil();

        Smil.Region TopRegion = new Smil.Region();
        TopRegion.strID = "Image";
        TopRegion.nWidth = smil.nWidth;
        TopRegion.nHeight = smil.nHeight * 2 / 3;
        smil.AddRegion(TopRegion);

        Smil.Region BottomRegion = new Smil.Region();
        BottomRegion.strID = "Text";
        BottomRegion.nWidth = smil.nWidth;
        BottomRegion.nHeight = smil.nHeight * 1 / 3;
        BottomRegion.nTop = TopRegion.nHeight;
        smil.AddRegion(BottomRegion);

        Smil.Slide NewSlide = new Smil.Slide();
        NewSlide.strTextRegionID = "Text";
        NewSlide.strImageRegionID = "Image";
        NewSlide.dDuration = 5.0;

        smil.AddSlide(NewSlide);

        // ShowSmil must come first because UpdatePreview rebuilds smil from the tree.
        tree.ShowSmil(smil);
        UpdatePreview();
    }

    void OnOpen(object obj, EventArgs args)
    {
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.Filter = "MMS Files (*.mms)|*.mms|XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
        if (dlg.ShowDialog() != DialogResult.OK)
            return;

        Cursor.Current = Cursors.WaitCursor;
        // Loads into the existing smil instance instead of a new one; whatever Deserialize keeps
        // or clears there decides what the old message leaves behind. A file that fails to load
        // changes neither the tree nor the caption, and UpdatePreview rebuilds smil from the tree.
        try
        {
            smil.Deserialize(dlg.FileName);
            tree.ShowSmil(smil);
            this.Text = strCaption + " - " + Path.GetFileName(dlg.FileName);
        }
        catch (Exception exception)
        {
            MessageBox.Show(exception.Message, "An error occurred while opening " + Path.GetFileName(dlg.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        UpdatePreview();
        Cursor.Current = Cursors.Default;
    }

    void OnSave(object obj, EventArgs args)
    {
        SaveFileDialog dlg = new SaveFileDialog();
        dlg.Filter = "MMS Files (*.mms)|*.mms|XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
        if (dlg.ShowDialog() != DialogResult.OK)
            return;

        Cursor.Current = Cursors.WaitCursor;
        // Rebuilds smil from the tree first, so the file holds exactly what the tree shows.
        smil = tree.ParseTree();
        smil.Serialize(dlg.FileName);
        Cursor.Current = Cursors.Default;
    }

    void OnQuit(object obj, EventArgs args)
    {
        Close();
    }

    void OnAbout(object obj, EventArgs args)
    {
      MessageBox.Show("(C)opyrights 2002 by\n\nJane Doe (100001)\nJohn Roe (100002)\nAlex Poe (100003)", strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    void OnNewSlide(object obj, EventArgs args)
    {
        // The slide names the region IDs that ResetSmil creates; nothing here checks that regions
        // with those IDs still exist.
        Smil.Slide NewSlide = new Smil.Slide();
        NewSlide.dDuration = 5.0;
        NewSlide.strTextRegionID = "Text";
        NewSlide.strImageRegionID = "Image";
        smil.AddSlide(NewSlide);

        tree.ShowSmil(smil);
        UpdatePreview();
    }

    void OnDeleteSlide(object obj, EventArgs args)
    {
        TreeNode node = tree.SelectedNode;
        if (node == null)
          {
            MessageBox.Show("No slide selected.", "Delete a slide", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }

        // The check matches "Slide " anywhere in the node text, not only as a prefix.
        if (node.Text.IndexOf("Slide ")<0)
          {
            MessageBox.Show("No slide selected.", "Delete a slide", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }

        // Takes the 1-based number from a label such as "Slide 3": Replace leaves "3", which gives
        // nIndex 3 and RemoveSlide(2). Text that is not a number makes Convert.ToInt32 throw
        // before any confirmation.
        string strIndex = node.Text.Replace("Slide ","");
        int nIndex = Convert.ToInt32(strIndex);
        
        if (MessageBox.Show("Are you sure to delete "+node.Text+"?", "Delete a slide", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            return;

        smil.RemoveSlide(nIndex - 1);
        tree.ShowSmil(smil);
        UpdatePreview();
    }

    void OnNewRegion(object obj, EventArgs args)
    {
        // create new Region with default size
        Smil.Region NewRegion = new Smil.Region();

        // A new region covers the full screen from the origin until it is edited.
        NewRegion.nWidth    = smil.nWidth;
        NewRegion.nHeight   = smil.nHeight;
        NewRegion.nTop      = NewRegion.nLeft = 0;

        EditDialog dlg = new EditDialog();
        dlg.Text = "Enter a Region's name";
        if (dlg.ShowDialog() != DialogResult.OK)
            MessageBox.Show("No new region created.", "Aborted", MessageBoxButtons.OK, MessageBoxIcon.Information);
        else
        {
            // The name is used as typed; an empty or repeated name goes to AddRegion unchecked.
            NewRegion.strID = dlg.tbValue.Text;
            smil.AddRegion(NewRegion);
            // Only the tree is refreshed; the preview picks up the region at the next selection or
            // slide edit.
            tree.ShowSmil(smil);
        }
        dlg.Dispose();
    }

    void OnDeleteRegion(object obj, EventArgs args)
    {
        TreeNode node = tree.SelectedNode;
        if (node == null)
        {
            MessageBox.Show("No region selected.", "Delete a region", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        if (node.Text.IndexOf("Region ")<0)
        {
            MessageBox.Show("No region selected.", "Delete a region", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // A label such as "Region Image" leaves the region ID "Image".
        string strName = node.Text.Replace("Region ","");
        
        if (MessageBox.Show("Are you sure to delete "+node.Text+"?", "Delete a region", MessageBoxButtons.YesNo, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            return;

        smil.RemoveRegion(strName);
        // The preview is not refreshed here; it updates at the next tree selection.
        tree.ShowSmil(smil);
    }

    void UpdateDisplay(object obj, TreeViewEventArgs args)
    {
        UpdatePreview();
    }

    void UpdatePreview()
    {
        // Reassigns smil, so the display and the editor share the instance parsed from the tree.
        smil = tree.ParseTree();
        display.smilDocument = smil;
        // The page count given to the display is the number of slides in the parsed model.
        display.MaxPageNumber = smil.arSlides.Length;
        display.ShowSlide();
        display.Invalidate();
    }


    /// <summary>
    /// Windows Forms needs a single-threaded apartment for common dialogs such as the file and
    /// print dialogs.
    /// </summary>
    [STAThread]
    static void Main() 
    {
        Application.Run(new Editor());
    }

  }
}
