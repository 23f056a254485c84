/*
 * Emulates a small PDA screen as a PictureBox that plays the slides of a Smil document. Everything
 * is drawn into an offscreen bitmap, which OnPaint and each mouse move copy, stretched, onto the
 * control; the bitmap keeps the size the control had when constructed. OnPaint draws the chrome
 * (arrows, header line, buttons, toggle symbols, slide counter) and then the current slide's
 * picture and text, while ShowSlide also starts the slide's sound and arms the one-shot timer
 * whose event advances the page. Mouse handlers hit-test in fractions of the control's size and
 * share nCurrentPageNumber, nMaxPageNumber and bMenuSelected; ShowSlide does nothing until
 * MaxPageNumber is above zero.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using MMS;


namespace PDADisplay
{
	/// <summary>
	/// This class provides a simple PDA display emulator.
    /// It uses all the standard MS .NET controls and Classes.
   	/// </summary>

	public class PDA_Display : PictureBox
	{
		  public struct PDA_Menu
		  {
			  public string text;				// Menu text
			  public bool   bold;			    // Bold/UnBold ? 
			  public Color  fontClr;			// Font color
			  public float  yPosition;			// Y-position in the 200-high reference space
		  }


		  // ------------------------------------------------------------
		  // InitialVariables
		  // ------------------------------------------------------------
		  bool bMenuSelected = false;
		  /// <summary>
		  /// Zero-based index of the shown slide; the counter displays it plus one.
		  /// </summary>
		  int  nCurrentPageNumber;
		  /// <summary>
		  /// Slide count, set through MaxPageNumber; 0 means no slides, so ShowSlide returns at
		  /// once and the counter reads "no Slides".
		  /// </summary>
		  int  nMaxPageNumber;
		  bool bAutoSlide;				//  Standard values
		  bool bPictures; 
		  bool bSounds;
		  public bool AutoSlide{ get{ return bAutoSlide; } set{ bAutoSlide=value; } }
		  public bool Pictures { get{ return bPictures; } set{ bPictures=value; } }
		  public bool Sounds   { get{ return bSounds;   } set{ bSounds=value;   } }
   
		  // A message with fewer slides than the shown page number shows its last slide.
		  public int MaxPageNumber{ set{ nMaxPageNumber=value; nCurrentPageNumber=Math.Min(nCurrentPageNumber, Math.Max(0, value-1));} } 

		  /// <summary>
		  /// One-shot timer (AutoReset is false) for auto sliding; ShowSlide disables it and
		  /// re-arms it for each slide that has a duration.
		  /// </summary>
		  System.Timers.Timer  timer;
   
		  PDA_Menu   tMenuPictures = new PDA_Menu();
		  PDA_Menu   tMenuSounds = new PDA_Menu();
		  PDA_Menu   tMenuAutoSliding = new PDA_Menu();

		  /// <summary>
		  /// Holds the slides and layout regions; the page fields index its arSlides, and AddText
		  /// and AddPicture look up regions in arRegions by ID.
		  /// </summary>
		  public Smil smilDocument = new Smil();

		  /// <summary>
		  /// Offscreen buffer at the control's construction size; every Draw and Add method paints
		  /// here through PDA_grfxContext, and only OnPaint and OnMouseMove_ShowImage copy it to
		  /// the screen.
		  /// </summary>
		  Bitmap        PDA_image;
		  Graphics      PDA_grfxContext;
		  /// <summary>
		  /// Sound of the current slide; null until AddSound first runs, and replaced each time a
		  /// slide is shown.
		  /// </summary>
		  MCI           PDA_sound;
   

		  // ------------------------------------------------------------
		  // Construction: Create a PDA-Emulator
		  // ------------------------------------------------------------

          public PDA_Display(Form parentForm, bool bStandalone)
		  {

              // 120 by 200 is also the reference space that AddText and AddPicture scale region
              // coordinates from.
              ClientSize      = new Size(120, 200);
              BorderStyle     = BorderStyle.Fixed3D;
			  Dock            = DockStyle.Fill;
			  Parent          = parentForm;
			  // Handlers run in the order they are added; the menu-item handlers come before
			  // OnMouseDown_Refresh so a toggle clears bMenuSelected before the refresh check.
			  MouseDown      += new MouseEventHandler(OnMouseDown_Arrows);
			  MouseDown      += new MouseEventHandler(OnMouseDown_Pictures);
			  MouseDown      += new MouseEventHandler(OnMouseDown_Sounds);
			  MouseDown      += new MouseEventHandler(OnMouseDown_Refresh);
			  MouseDown      += new MouseEventHandler(OnMouseDown_MenuButton);
			  // The Quit button and the Auto Sliding menu item are drawn either way, but react to
			  // clicks and hovering only in standalone mode.
			  if (bStandalone)
			  {
			      MouseDown	 += new MouseEventHandler(OnMouseDown_QuitButton);
			      MouseDown	 += new MouseEventHandler(OnMouseDown_AutoSliding);
			  }
			  
			  // The hover handlers draw into the buffer and OnMouseMove_ShowImage copies it, so
			  // changes made by the handlers added after it show on the following move.
			  MouseMove      += new MouseEventHandler(OnMouseMove_LeftArrow);
			  MouseMove      += new MouseEventHandler(OnMouseMove_RightArrow);
		      MouseMove      += new MouseEventHandler(OnMouseMove_Pictures);
			  MouseMove      += new MouseEventHandler(OnMouseMove_Sounds);
			  MouseMove      += new MouseEventHandler(OnMouseMove_ShowImage);
			  MouseMove      += new MouseEventHandler(OnMouseMove_MenuButton);
			  if (bStandalone)
			  {
			      MouseMove	 += new MouseEventHandler(OnMouseMove_QuitButton);
			      MouseMove  += new MouseEventHandler(OnMouseMove_AutoSliding);
			  }
			  // All three features start on, and each menu item's bold flag mirrors its feature
			  // flag.
			  tMenuPictures.text    = "Pictures";
			  tMenuPictures.bold    = bPictures = true;
			  tMenuPictures.fontClr = Color.Black;
			  tMenuPictures.yPosition = 50;

			  tMenuSounds.text    = "Sounds";
			  tMenuSounds.bold    = bSounds = true;
			  tMenuSounds.fontClr = Color.Black;
			  tMenuSounds.yPosition = 80;

			  tMenuAutoSliding.text    = "Auto Sliding";
			  tMenuAutoSliding.bold    = bAutoSlide = true;
			  tMenuAutoSliding.fontClr = Color.Black;
			  // Menu y positions are in the 200-high reference space; drawing scales them by the
			  // buffer's height/200 and the hit tests by Height/200.
			  tMenuAutoSliding.yPosition = 120;

			  // Create a virtual image       
              PDA_image       = new Bitmap(Width, Height);
              PDA_grfxContext = Graphics.FromImage(PDA_image);

			  nCurrentPageNumber = 0;
			  nMaxPageNumber     = 0;

			  // The timer stays off until ShowSlide arms it.
			  timer = new System.Timers.Timer();
			  timer.Elapsed += new ElapsedEventHandler(TimerEvent);
     		  timer.Enabled  = false;     
			  timer.AutoReset= false;
			  // Elapsed is raised on the display's own thread, where painting and the mouse run.
			  timer.SynchronizingObject = this;
		  }


		  /// <summary>
		  /// Each paint rebuilds the whole buffer, so any menu overlay drawn into it is cleared.
		  /// </summary>
		  protected override void OnPaint(PaintEventArgs e)
		  {
			  Graphics   graph = e.Graphics;

			  PDA_grfxContext.Clear(Color.DarkGray);
			  
			  DrawLeftArrow(Color.Black);
			  DrawRightArrow(Color.Black);
			  PDA_grfxContext.DrawLine(new Pen(Color.Black, 2), 0, 25, PDA_image.Width, 25);
			  DrawMenuButton(Color.Black, Color.DarkGray);
			  DrawQuitButton(Color.Black, Color.DarkGray);
			  DrawPictureSymbol(bPictures);
			  DrawSpeakerSymbol(bSounds);
			  DrawAutoSlidingSymbol(bAutoSlide);
			  
			  string strInfo;
			  // For example, page index 2 of 5 slides reads "Slide 3 of 5".
			  if (nMaxPageNumber>0)
    			  strInfo = string.Format("Slide {0} of {1}", nCurrentPageNumber+1, nMaxPageNumber);
              else
   			      strInfo = "no Slides";
			  
			  // The text is measured with the screen Graphics and centred in the buffer: a buffer
			  // 124 wide and a text 80 wide give x = 22.
			  SizeF size = graph.MeasureString(strInfo, 
				                               new Font("Verdana", 8, FontStyle.Bold) );
			  PDA_grfxContext.DrawString(strInfo, new Font("Verdana", 8, FontStyle.Bold ), 
  				                         new SolidBrush(Color.Black), (PDA_image.Width-size.Width)*0.5f, 5);
			  // Slide content is drawn after the chrome so pictures and text sit on top of it; its
			  // sound and timer are left to ShowSlide, so a repaint does not restart them.
			  AddPicture();
			  AddText();
   		      // The buffer is stretched to the current control size, which may differ from its
   		      // own.
   		      graph.DrawImage(PDA_image, 0, 0, Width, Height);
		  }

		  protected override void OnSizeChanged(EventArgs e)
		  {
				  base.OnSizeChanged(e);
			      Invalidate();
		  }

		  public void ShowSlide()
		  {
			  // Picture and text are drawn into the buffer only; the callers invalidate so that
			  // they reach the screen.
			  if (nMaxPageNumber==0 || smilDocument.arSlides.Length==0) return;
			  // The message may have lost slides before MaxPageNumber is set again (the Editor's
			  // Delete Slide): its last slide is shown then.
			  nCurrentPageNumber=Math.Min(nCurrentPageNumber, smilDocument.arSlides.Length-1);
			  AddPicture();
			  AddText();
			  AddSound();
			  // Duration is in seconds; for example 5 gives a 5000 ms interval. Setting Interval
			  // re-arms a timer that has run once, so it is set only while auto sliding, and a
			  // slide without a duration is not auto-advanced.
			  timer.Enabled=false;
			  if (!bAutoSlide || smilDocument.arSlides[nCurrentPageNumber].dDuration<=0) return;
			  timer.Interval = 1000 * smilDocument.arSlides[nCurrentPageNumber].dDuration;
			  timer.Enabled=true;
		  }

  		  /// <summary>
  		  /// Region values are in the 120 by 200 reference space and are scaled to the buffer with
  		  /// integer arithmetic, multiplying before dividing; with a buffer 240 wide, left 30
  		  /// becomes 60. Empty text draws nothing and returns false.
  		  /// </summary>
  		  public bool AddText(string text, int left, int top, int width, int height)
  		  {
  			if (text.Length==0) return false;
 
 			int l = left   * PDA_image.Width  / 120; 
            int t = top    * PDA_image.Height / 200; 
            int w = width  * PDA_image.Width  / 120; 
            int h = height * PDA_image.Height / 200; 
 			// Tops above the header line at y 25 are moved to 27, so text never covers the arrows
 			// or counter; the comparison is in buffer pixels.
 			if (t<25) t=27;
  			// Height is capped at 80 percent of the buffer, for example 160 of 200.
  			if (h>PDA_image.Height*0.8) h=(int)(PDA_image.Height*0.8);
 			RectangleF rect=new RectangleF(l, t, w, h);
 			PDA_grfxContext.DrawString(text, new Font("Verdana", 8, FontStyle.Regular), new SolidBrush(Color.Black), rect); 

 			return true;
  		  }

  		  /// <summary>
  		  /// Reads the current slide's text file and draws it in the first region whose strID
  		  /// equals the slide's strTextRegionID; with no match the whole Smil layout size is used.
  		  /// Any exception, such as a missing file or an index past arSlides, makes it return
  		  /// false.
  		  /// </summary>
  		  public bool AddText()
  		  {
			  try
			  {  
    			  using (System.IO.StreamReader stream = new System.IO.StreamReader(smilDocument.arSlides[nCurrentPageNumber].strUrlText))
				  {
     			    string id=smilDocument.arSlides[nCurrentPageNumber].strTextRegionID;
				    foreach(Smil.Region region in smilDocument.arRegions)
				    {
					    if (region.strID==id)
  				        return AddText(stream.ReadToEnd(), region.nLeft, region.nTop, region.nWidth, region.nHeight);
				    }
			        return AddText(stream.ReadToEnd(), 0, 0, smilDocument.nWidth, smilDocument.nHeight);
				  }
			  }
			  catch
			  {
				  return false;
			  }
 		  }   
  
 		  /// <summary>
 		  /// Scales and clamps the region exactly as the text overload does.
 		  /// </summary>
 		  public bool AddPicture(string fileName, int left, int top, int width, int height)
 		  {
 			if (fileName.Length==0) return false;
 
            int l = left   * PDA_image.Width  / 120;
            int t = top    * PDA_image.Height / 200; 
            int w = width  * PDA_image.Width  / 120; 
            int h = height * PDA_image.Height / 200; 

 			if (t<25) t=27;
  			if (h>PDA_image.Height*0.8) h=(int)(PDA_image.Height*0.8);

 			// With pictures off only the region outline is drawn and false is returned; the using
 			// block releases the image so the file is not held open between paints.
 			if (bPictures)
   			    using (Image image = Image.FromFile(fileName))
   			        PDA_grfxContext.DrawImage(image, l, t, w, h);
   			else
   				PDA_grfxContext.DrawRectangle(new Pen(Color.Black), l, t, w, h);

 			return bPictures;
		  }
  
 		  /// <summary>
 		  /// Same region lookup as AddText, keyed by strImageRegionID; a missing or unreadable
 		  /// image file throws inside the overload and ends here as false.
 		  /// </summary>
 		  public bool AddPicture()
 		  {
			  try
			  {  
     			  string id=smilDocument.arSlides[nCurrentPageNumber].strImageRegionID;
				  foreach(Smil.Region region in smilDocument.arRegions)
				  {
					  if (region.strID==id)
  				      return AddPicture(smilDocument.arSlides[nCurrentPageNumber].strUrlImage, region.nLeft, region.nTop, region.nWidth, region.nHeight);
				  }
  			      return AddPicture(smilDocument.arSlides[nCurrentPageNumber].strUrlImage,0, 0, smilDocument.nWidth, smilDocument.nHeight);
			  }
			  catch
			  {
				  return false;
			  }
		  }
 		  /// <summary>
 		  /// A new MCI object is opened each time a slide is shown (not on repaints), always under
 		  /// the default alias; the one before is closed first, so the alias is free for this
 		  /// slide's own file.
 		  /// </summary>
 		  public bool AddSound()
 		  {
 			if (PDA_sound != null) PDA_sound.Stop();
 			// Stopping before this check means turning Sounds off silences the slide that is
 			// playing.
 			if (!bSounds) return false;
			try
			{
	  		  PDA_sound = new MCI(smilDocument.arSlides[nCurrentPageNumber].strUrlAudio);
			  PDA_sound.Play();	
			  return true;
			}
			catch
			{
				return false;
			}
 
		  }
		  

		  /// <summary>
		  /// Returns the live buffer itself, so later drawing keeps changing the returned bitmap.
		  /// </summary>
		  public Bitmap GetPDAImage()
		  {
			  return PDA_image;
		  }

		  // ------------------------------------------------------------   
		  // Drawing
		  // ------------------------------------------------------------   
 
		  void DrawLeftArrow(Color shapeClr)
		  {   
			  // Triangle pointing left in the top-left corner, inside the header above y 25, in
			  // buffer pixels.
			  Point[] points=
			  {   new Point( 3, 10),
                  new Point(15,  3), 
                  new Point(15, 17)};

			  PDA_grfxContext.DrawPolygon(new Pen(shapeClr, 2), points);
		  }

		  void DrawRightArrow(Color shapeClr)
		  {   
			  // Mirror of the left arrow, measured from the buffer's right edge.
			  Point[] points=
			  {   new Point(PDA_image.Width- 3, 10),
                  new Point(PDA_image.Width-15,  3), 
                  new Point(PDA_image.Width-15, 17)};

			  PDA_grfxContext.DrawPolygon(new Pen(shapeClr, 2), points);
		  }


		  /// <summary>
		  /// A 35 by 17 box in the bottom-left corner; the hover handler swaps in highlight
		  /// colours.
		  /// </summary>
		  void DrawMenuButton(Color bckGrClr, Color fontClr)
		  {   
			  PDA_grfxContext.FillRectangle(new SolidBrush(bckGrClr),     
				  0, PDA_image.Height-17, 35, 17);
			  PDA_grfxContext.DrawString("Menu", new Font("Verdana", 8, FontStyle.Regular ), new SolidBrush(fontClr), new RectangleF(0, PDA_image.Height-17, 35, 17 ));
		  }

		  /// <summary>
		  /// The same 35 by 17 box, in the bottom-right corner.
		  /// </summary>
		  void DrawQuitButton(Color bckGrClr, Color fontClr)
		  {   
			  PDA_grfxContext.FillRectangle(new SolidBrush(bckGrClr),     
				  PDA_image.Width-35, PDA_image.Height-17, 35, 17);
			  PDA_grfxContext.DrawString(" Quit", new Font("Verdana", 8, FontStyle.Regular ), new SolidBrush(fontClr), new RectangleF(PDA_image.Width-35, PDA_image.Height-17, 35, 17 ));
		  }

		  /// <summary>
		  /// An item that is on is drawn bold and underlined; its box starts a tenth of the width
		  /// in and is 20 pixels high.
		  /// </summary>
		  void DrawPDAMenuItem(PDA_Menu item)
		  {   
			  FontStyle style= FontStyle.Regular;
			  if (item.bold) style = FontStyle.Bold | FontStyle.Underline;

			  PDA_grfxContext.DrawString(item.text, new Font("Verdana", 10, style ), new SolidBrush(item.fontClr), new RectangleF(PDA_image.Width/10, item.yPosition*PDA_image.Height/200, PDA_image.Width, 20));
		  }

		  /// <summary>
		  /// The toggle symbols sit in the bottom strip at x 50, 80 and 105, black when on and gray
		  /// when off.
		  /// </summary>
		  void DrawPictureSymbol(bool isOn)
		  {
			  Color fontcolor = Color.Black;
			  if (!isOn) fontcolor = Color.Gray;
			  PDA_grfxContext.DrawRectangle(new Pen(fontcolor, 2), 50, PDA_image.Height-17, 17, 15);
			  PDA_grfxContext.DrawString("P", new Font("Verdana", 10, FontStyle.Bold ), new SolidBrush(fontcolor), new RectangleF(52, PDA_image.Height-18, 17, 15 ));
		  }
  
		  /// <summary>
		  /// A small box with a cone widening to the right, drawn from the buffer's bottom edge.
		  /// </summary>
		  void DrawSpeakerSymbol(bool isOn)
		  {
			  Point[] points=
			  { 
                  new Point( 80, PDA_image.Height- 5),
                  new Point( 80, PDA_image.Height-15), 
                  new Point( 85, PDA_image.Height-15), 
                  new Point( 90, PDA_image.Height-20), 
                  new Point( 90, PDA_image.Height- 0), 
                  new Point( 85, PDA_image.Height- 5) 
			  };
 			  if (isOn)
			      PDA_grfxContext.FillPolygon(new SolidBrush(Color.Black), points);
			  else
				  PDA_grfxContext.FillPolygon(new SolidBrush(Color.Gray), points);
		  }

		  void DrawAutoSlidingSymbol(bool isOn)
		  {
			  Color fontcolor = Color.Black;
			  if (!isOn) fontcolor = Color.Gray;
			  PDA_grfxContext.DrawRectangle(new Pen(fontcolor, 2), 105, PDA_image.Height-17, 17, 15);
			  PDA_grfxContext.DrawString(">", new Font("Verdana", 10, FontStyle.Bold ), new SolidBrush(fontcolor), new RectangleF(107, PDA_image.Height-18, 17, 15 ));
		  }


		  // ------------------------------------------------------------
		  // Events
		  // ------------------------------------------------------------
      
		  void TimerEvent(Object obj, ElapsedEventArgs args)
		  {
			  // On the last slide the index stays put, so ShowSlide shows that slide again,
			  // restarting its sound and, if it has a duration, the timer.
			  if (nCurrentPageNumber+1 < nMaxPageNumber) nCurrentPageNumber++;
			  ShowSlide();
			  Invalidate();
		  }

		  /// <summary>
		  /// While the menu is open the repaint is skipped, so the overlay stays until an item is
		  /// chosen.
		  /// </summary>
		  public void OnMouseDown_Refresh(Object sender, MouseEventArgs e)
		  {
			  //  Draw default window before executing clicked action.

			  if (!bMenuSelected) this.Refresh();
		  }
	   
		  public void OnMouseDown_Arrows(Object sender, MouseEventArgs e)
		  {
			  if (e.Button!=System.Windows.Forms.MouseButtons.Left) return;
			  // The left arrow zone is the left sixth of the width within the top tenth of the
			  // height; with a 120 by 200 control that is x below 20 and y below 20. Hit tests use
			  // the control's size, not the buffer's.
			  if ((e.X < Width/6) &&
				  (e.Y < Height/10) )
			  {
				  if (nCurrentPageNumber<=0) return;
				  nCurrentPageNumber--;
			  }
			  else if ((e.X > Width*5/6) &&
				  (e.Y < Height/10) )
			  {
				  // Stops at the last slide, and also when there are no slides, since then the
				  // bound is -1.
				  if (nCurrentPageNumber>=nMaxPageNumber-1) return;
				  nCurrentPageNumber++;
			  }
			  // Any other click leaves the slide, its sound and the timer alone.
			  else return;

			  Invalidate();
			  ShowSlide();
		  }

		  /// <summary>
		  /// Sets bMenuSelected and draws the three items into the buffer only; they reach the
		  /// screen when the buffer is next copied on a mouse move.
		  /// </summary>
		  public void OnMouseDown_MenuButton(Object sender, MouseEventArgs e)
		  {
			  if (e.Button!=System.Windows.Forms.MouseButtons.Left) return;
			  // Bottom-left zone matching the menu button, e.g. x below 20 and y above 180 for a
			  // 120 by 200 control.
			  if ((e.X < Width/6) &&
				  (e.Y > Height*9/10) )
			  {
				  bMenuSelected = true;
				  DrawPDAMenuItem(tMenuPictures);
				  DrawPDAMenuItem(tMenuSounds);
				  DrawPDAMenuItem(tMenuAutoSliding);
			  }
		  }

		  public void OnMouseDown_QuitButton(Object sender, MouseEventArgs e)
		  {
			  if (e.Button!=System.Windows.Forms.MouseButtons.Left) return;
			  if ((e.X > Width*5/6) &&
				  (e.Y > Height*9/10) )
			  {
				  // Disposing the control removes it from its parent form.
				  Dispose();
			  }
		  }
	   
		  public void OnMouseDown_Pictures(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  // An item is hit when the click falls on its text, the tenth of the height just below
			  // its scaled y; e.g. Height 200, yPosition 80 gives 80 to 100.
			  float y = tMenuPictures.yPosition*Height/200.0f;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			  {
				  bMenuSelected=false;
				  tMenuPictures.bold = bPictures = !bPictures;
			  }
		  }

		  public void OnMouseDown_Sounds(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  float y = tMenuSounds.yPosition*Height/200.0f;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			  {
				  bMenuSelected=false;
				  tMenuSounds.bold = bSounds = !bSounds;
				  // The slide's sound stops, or plays again, at once.
				  AddSound();
			  }
		  }

		  public void OnMouseDown_AutoSliding(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  float y = tMenuAutoSliding.yPosition*Height/200.0f;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			  {
				  bMenuSelected=false;
			      tMenuAutoSliding.bold = bAutoSlide = !bAutoSlide;
				  // Runs after OnMouseDown_Refresh: the slide is shown again to arm or stop the
				  // timer, and the screen is redrawn without the menu.
				  ShowSlide();
				  Invalidate();
			  }
		  }

		  /// <summary>
		  /// Copies the buffer to the screen on every move so hover highlights drawn into it become
		  /// visible.
		  /// </summary>
		  public void OnMouseMove_ShowImage(Object sender, MouseEventArgs e)
		  {
			  using (Graphics graph = Graphics.FromHwnd(Handle))
			      graph.DrawImage(PDA_image, 0, 0, Width, Height);
		  }
	   
		  /// <summary>
		  /// Highlighted only when there is a previous slide, matching the bound OnMouseDown_Arrows
		  /// enforces.
		  /// </summary>
		  public void OnMouseMove_LeftArrow(Object sender, MouseEventArgs e)
		  {
			  if ((e.X < Width/6) &&
				  (e.Y < Height/10) &&
				  (nCurrentPageNumber>0) )
				  DrawLeftArrow(Color.DarkRed);
			  else
				  DrawLeftArrow(Color.Black);
		  }

		  /// <summary>
		  /// Highlighted only when a next slide exists.
		  /// </summary>
		  public void OnMouseMove_RightArrow(Object sender, MouseEventArgs e)
		  {
			  if ((e.X > Width*5/6) &&
				  (e.Y < Height/10) &&
				  (nCurrentPageNumber+1<nMaxPageNumber) )
				  DrawRightArrow(Color.DarkRed);
			  else
				  DrawRightArrow(Color.Black);
		  }

		  public void OnMouseMove_MenuButton(Object sender, MouseEventArgs e)
		  {
			  if ((e.X < Width/6) &&
				  (e.Y > Height*9/10) )
				  DrawMenuButton(Color.DarkRed, Color.WhiteSmoke);
			  else
				  DrawMenuButton(Color.Black, Color.DarkGray);
		  }

		  public void OnMouseMove_QuitButton(Object sender, MouseEventArgs e)
		  {
			  if ((e.X > Width*5/6) &&
				  (e.Y > Height*9/10) )
				  DrawQuitButton(Color.DarkRed, Color.WhiteSmoke);
			  else
				  DrawQuitButton(Color.Black, Color.DarkGray);
		  }
	   
		  /// <summary>
		  /// Menu hover checks only the vertical band of each item, as the click handlers do, and
		  /// redraws the item in dark red inside it.
		  /// </summary>
		  public void OnMouseMove_Pictures(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  float y = tMenuPictures.yPosition*Height/200.0f;
			  tMenuPictures.fontClr = Color.Black;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			      tMenuPictures.fontClr = Color.DarkRed;
			  DrawPDAMenuItem(tMenuPictures);
		  }

		  public void OnMouseMove_Sounds(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  float y = tMenuSounds.yPosition*Height/200.0f;
			  tMenuSounds.fontClr = Color.Black;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			      tMenuSounds.fontClr = Color.DarkRed;
			  DrawPDAMenuItem(tMenuSounds);
		  }
		  public void OnMouseMove_AutoSliding(Object sender, MouseEventArgs e)
		  {
			  if (!bMenuSelected) return;
			  float y = tMenuAutoSliding.yPosition*Height/200.0f;
			  tMenuAutoSliding.fontClr = Color.Black;
			  if ( (e.Y>y) && (e.Y<y+Height/10) )
			      tMenuAutoSliding.fontClr = Color.DarkRed;
			  DrawPDAMenuItem(tMenuAutoSliding);
		  }

	} 
} 
