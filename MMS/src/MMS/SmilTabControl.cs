/*
 * A three-tab control for choosing the text, image and audio file of a slide. Each tab holds a
 * label, a file-name text box and a "..." button that opens a file dialog, and the Audio tab adds
 * a button that plays the named file through MCI. A chosen file is written both to the public
 * strText, strImage or strAudio field and to that tab's text box, but text typed into a box by
 * hand changes only the box. The control starts disabled, so its owner must enable it before files
 * can be picked.
 */
using System;											// EventArgs
using System.Windows.Forms;								// Form, MainMenu, MenuItem, TextBox, Button, MessageBox
using System.Drawing;									// Size
using System.IO;

namespace MMS
{
  public class SmilTabControl : TabControl
  {
    TabPage pgText, pgImage, pgAudio;
    TextBox tbTextFilename, tbImageFilename, tbAudioFilename;
    /// <summary>
    /// Read by the owner; they start empty and are set only when a file dialog returns OK.
    /// </summary>
    public string strText = "", strImage = "", strAudio = "";
    
    public SmilTabControl()
    {
      InitializeText();
      InitializeImage();
      InitializeAudio();
      // The order of these calls sets the tab order Text, Image, Audio; the pages must already be
      // built by the Initialize methods.
      Controls.Add(pgText);
      Controls.Add(pgImage);
      Controls.Add(pgAudio);

      // Disabled until its owner turns it on, so no file can be chosen before then.
      this.Enabled = false;
    }
    
      void InitializeText()
      {
        pgText = new TabPage("Text");
        pgText.Size = new Size(300,50);
        Label lblText = new Label();
        lblText.Text = "Text File: ";
        lblText.Parent = pgText;
        lblText.Location = new Point(0,8);
        lblText.Size = new Size(60,25);
        pgText.Controls.Add(lblText);
        
        tbTextFilename = new TextBox();
        tbTextFilename.Text = "";
        tbTextFilename.Parent = pgText;
        tbTextFilename.Location = new Point(60,5);
        // Layout: the label spans x 0 to 60, the box 60 to 260 and the button 260 to 285, which
        // fits the 300-pixel page.
        tbTextFilename.Size = new Size(200,25);
        pgText.Controls.Add(tbTextFilename);
        
        
        Button btnTextFilename = new Button();
        btnTextFilename.Text = "...";
        btnTextFilename.Parent = pgText;
        btnTextFilename.Location = new Point(260,5);
        btnTextFilename.Size = new Size(25,20);
        btnTextFilename.Click += new EventHandler(OnSelectTextFilename);
        pgText.Controls.Add(btnTextFilename);
      }
      
        void OnSelectTextFilename(object obj, EventArgs args)
        {
      
        OpenFileDialog dlg = new OpenFileDialog();
        // Entries come in description and pattern pairs split by "|", and the first pair is the
        // one selected when the dialog opens.
        dlg.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
        if (dlg.ShowDialog() != DialogResult.OK)
            return;
      
        // Field and text box are updated together; a cancelled dialog leaves both unchanged.
        strText = dlg.FileName;
        tbTextFilename.Text = strText;
        }
      
      
      
      
      void InitializeImage()
      {
        pgImage = new TabPage("Image");
        pgImage.Size = new Size(300,50);
        Label lblImage = new Label();
        lblImage.Text = "Image File: ";
        lblImage.Parent = pgImage;
        lblImage.Location = new Point(0,8);
        lblImage.Size = new Size(60,25);
        pgImage.Controls.Add(lblImage);
      
        tbImageFilename = new TextBox();
        tbImageFilename.Text = "";
        tbImageFilename.Parent = pgImage;
        tbImageFilename.Location = new Point(60,5);
        tbImageFilename.Size = new Size(200,25);
        pgImage.Controls.Add(tbImageFilename);
      
      
        Button btnImageFilename = new Button();
        btnImageFilename.Text = "...";
        btnImageFilename.Parent = pgImage;
        btnImageFilename.Location = new Point(260,5);
        btnImageFilename.Size = new Size(25,20);
        btnImageFilename.Click += new EventHandler(OnSelectImageFilename);
        pgImage.Controls.Add(btnImageFilename);
      }
      
        void OnSelectImageFilename(object obj, EventArgs args)
        {
      
        OpenFileDialog dlg = new OpenFileDialog();
        // The first entry joins three extensions with ";", while ".jpeg" is matched only by the
        // JPEG entry.
        dlg.Filter = "Image Files|*.gif;*.png;*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|JPEG Files(*.jpg, *.jpeg)|*.jpg;*.jpeg|All Files (*.*)|*.*";
        if (dlg.ShowDialog() != DialogResult.OK)
            return;
      
        strImage = dlg.FileName;
        tbImageFilename.Text = strImage;
        }
      
      
      
      
      
      
      void InitializeAudio()
      {
        pgAudio = new TabPage("Audio");
        pgAudio.Size = new Size(300,50);
        Label lblAudio = new Label();
        lblAudio.Text = "Audio File: ";
        lblAudio.Parent = pgAudio;
        lblAudio.Location = new Point(0,8);
        lblAudio.Size = new Size(60,25);
        pgAudio.Controls.Add(lblAudio);
        
        tbAudioFilename = new TextBox();
        tbAudioFilename.Text = "";
        tbAudioFilename.Parent = pgAudio;
        tbAudioFilename.Location = new Point(60,5);
        tbAudioFilename.Size = new Size(200,25);
        pgAudio.Controls.Add(tbAudioFilename);
        
        
        Button btnAudioFilename = new Button();
        btnAudioFilename.Text = "...";
        btnAudioFilename.Parent = pgAudio;
        btnAudioFilename.Location = new Point(260,5);
        btnAudioFilename.Size = new Size(25,20);
        btnAudioFilename.Click += new EventHandler(OnSelectAudioFilename);
        pgAudio.Controls.Add(btnAudioFilename);
        
        
        Button btnPlayAudio = new Button();
        btnPlayAudio.Text = "&Play that song";
        btnPlayAudio.Parent = pgAudio;
        // Placed at y 40, below the file row that sits at y 5.
        btnPlayAudio.Location = new Point(100,40);
        btnPlayAudio.Size = new Size(100,20);
        btnPlayAudio.Click += new EventHandler(OnPlayAudio);
        pgAudio.Controls.Add(btnPlayAudio);
      }
      
        void OnSelectAudioFilename(object obj, EventArgs args)
        {
      
        OpenFileDialog dlg = new OpenFileDialog();
        dlg.Filter = "Audio Files|*.mp3;*.wav|MP3 Files (*.mp3)|*.mp3|Wave Files (*.wav)|*.wav|All Files (*.*)|*.*";
        if (dlg.ShowDialog() != DialogResult.OK)
            return;
      
        strAudio = dlg.FileName;
        tbAudioFilename.Text = strAudio;
        }

        void OnPlayAudio(object obj, EventArgs args)
        {
            // Reads the text box rather than strAudio, so a path typed by hand is played too.
            string strFilename = tbAudioFilename.Text;
            MCI Audio = new MCI(strFilename);

            // Any return value other than MCI.NOERROR is reported as a failure, and nothing is
            // played.
            if (Audio.Play() != MCI.NOERROR)
                MessageBox.Show(String.Format("Cannot play \"{0}\".",Path.GetFileName(strFilename)), "Error while playing", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // Dirty: while MessageBox is shown the MCI API will play the file
                MessageBox.Show(String.Format("Playing \"{0}\" ...\n\nPress OK to stop.",Path.GetFileName(strFilename)), "Playing ...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reached only after the modal box is closed, so pressing OK is what ends
                // playback.
                Audio.Stop();
            }
        }
      
  }
}
