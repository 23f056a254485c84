using System;
using System.Drawing;
using System.Windows.Forms;
using PDADisplay;

namespace MMS_Viewer {

/// <summary>
/// Holds only the entry point; instances carry no state.
/// </summary>
internal class MainClass {
	public MainClass() {
	}

	/// <summary>
	/// Windows Forms dialogs such as the file picker need a single-threaded apartment.
	/// </summary>
	[STAThread]
	private static void Main(String[] args) {
		MMS_Viewer viewer = new MMS_Viewer();
		Application.Run(viewer);
	}
}

public class MMS_Viewer: Form {
	private PDA_Display display = null;

	public MMS_Viewer ()
	{
		// For the basic handheld size
		MinimumSize = new Size(120, 200);

		Text = "MMS Viewer";
		Visible = true;

		// Just in case..
		ControlRemoved += new ControlEventHandler(OnExitFromPDA );

		// make the Menu
		MainMenu mmenu = new MainMenu();
		MenuItem fileMenu = mmenu.MenuItems.Add ("&File");
		fileMenu.MenuItems.Add (new MenuItem ("&Receive MMS Message", 
				new EventHandler (OnReceive), Shortcut.CtrlR));
		fileMenu.MenuItems.Add (new MenuItem ("-"));
		fileMenu.MenuItems.Add (new MenuItem ("&Quit", 
				new EventHandler (OnExit), Shortcut.CtrlQ));
		this.Menu = mmenu;

		// Add a control to this window that makes the image look like a PDA
		display = new PDADisplay.PDA_Display ( this, true );
		Controls.Add ( display );
	}

	public void OnReceive ( object sender, EventArgs e )
	{
		OpenFileDialog dlg = new OpenFileDialog ();

		dlg.Filter = "MMS Files (*.mms)|*.mms|MMS Files (*.xml)|*.xml|" +
							"All Files (*.*)|*.*";

		if (dlg.ShowDialog() == DialogResult.OK)
		{
			String name = dlg.FileName;
			// Cancelling the dialog, or an empty file name, skips loading but still reaches the
			// repaint below.
			if (name.Length > 0)
			{
				try 
				{
					// The title gains the name before loading, so it stays there even when the
					// file turns out invalid.
					this.Text = String.Format("MMS Viewer - {0}", name);

					// Load the specified MMS File, using the document
					// held by the display class
					display.smilDocument.Deserialize(name);

					// Always reflect what is in the open MMS file.
					display.MaxPageNumber = display.smilDocument.arSlides.Length;
					display.ShowSlide();
				}
				catch
				{
					// Error getting the file
					MessageBox.Show(String.Format("{0} is not a valid MMS File",name),
						"MMS Viewer", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		// Must always repaint after this
		Refresh();
	}

	private void OnExit ( object sender, EventArgs e )
	{
		Close();
	}

	/// <summary>
	/// Fires when any child control is removed, not only the display, and closes the whole window.
	/// </summary>
	private void OnExitFromPDA ( object sender, ControlEventArgs e )
	{
		Close();
	}
}

}
