/*
 * Shows a Smil presentation as an editable tree and rebuilds a Smil from it. ShowSmil lays out a
 * Properties branch followed by one branch per slide, with typed nodes holding each value and a
 * leaf child showing it as text. Selecting a node runs OnAfterSelect, which opens a dialog for
 * typed nodes and their leaves and writes the result back into the node. ParseTree reads values
 * back by fixed child positions, so it depends on the exact layout that ShowSmil builds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MMS
{
	/// <summary>
	/// Visual representation of a SMIL tree.
	/// </summary>
	public class SmilTree : TreeView
	{
		public SmilTree()
		{
			// we need to intercept the AfterSelect event because SMIL-attributes
			// have their own way of being edited.
			AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			HotTracking = true;
		}

		#region Editing tree functions
		
		/// <summary>
		/// Leaf that only displays a value and holds none itself; it forwards edits to the typed
		/// node that owns it, so selecting either the name or its value opens the same dialog.
		/// </summary>
		private class TreeNodeEditable : TreeNode 
		{
			public TreeNode tnParent;

			public TreeNodeEditable(TreeNode tnParent, string strValue) : base(strValue)
			{
				this.tnParent = tnParent;
			}

			// Method that passes control back to parent node
			public void Edit()
			{
				// The typed node classes are unrelated, so at most one test matches; a parent of
				// any other type makes selecting the leaf do nothing.
				if(tnParent is TreeNodeFile)
					((TreeNodeFile) tnParent).Edit();
				if(tnParent is TreeNodeInteger)
					((TreeNodeInteger) tnParent).Edit();
				if(tnParent is TreeNodeDouble)
					((TreeNodeDouble) tnParent).Edit();
				if(tnParent is TreeNodeSelectRegion)
					((TreeNodeSelectRegion) tnParent).Edit();
				if(tnParent is TreeNodeString)
					((TreeNodeString) tnParent).Edit();
			}
		}

		/// <summary>
		/// Holds a media file name; the leaf shows the name or a placeholder, while strFile itself
		/// stays null or empty, so ParseTree returns no file.
		/// </summary>
		private class TreeNodeFile : TreeNode
		{
			public string strFile;
			TreeNode tnChild;

			public TreeNodeFile(string strName, string strFile) : base(strName)
			{
				this.strFile = strFile;
				if(strFile != null && strFile != String.Empty)
					tnChild = new TreeNodeEditable(this, strFile);
				else
					tnChild = new TreeNodeEditable(this, "(no file selected)");
				Nodes.Add(tnChild);
				Expand();
			}

			public void Edit()
			{
				Expand();

				// Show file dialog
				OpenFileDialog ofdFile = new OpenFileDialog();
				ofdFile.FileName = strFile;
				if(ofdFile.ShowDialog() != DialogResult.OK)
					return;

				// Set filename
				strFile = System.IO.Path.GetFileName(ofdFile.FileName);
				tnChild.Text = strFile;
			}
		}

		/// <summary>
		/// Holds an int value; nValue is what ParseTree reads, and tnChild only mirrors it as text.
		/// </summary>
		private class TreeNodeInteger : TreeNode 
		{
			public int nValue;
			TreeNode tnChild;

			public TreeNodeInteger(string strName, int nValue) : base(strName)
			{
				this.nValue = nValue;
				tnChild = new TreeNodeEditable(this, nValue.ToString());
				Nodes.Add(tnChild);
				Expand();
			}

			public void Edit()
			{
				Expand();

				// set up edit-dialog
				EditDialog dlg = new EditDialog();
				dlg.tbValue.Text = nValue.ToString();
				dlg.Text = "Change " + base.Text;

				// show edit dialog
				if(dlg.ShowDialog() != DialogResult.OK) 
					return;

				// try to convert edited value to integer
				try 
				{
					// Convert.ToInt32 throws on text such as "12a", "" or a number beyond int
					// range; the catch keeps the previous nValue and leaf text and only reports
					// the error.
					nValue = Convert.ToInt32(dlg.tbValue.Text);
					tnChild.Text = nValue.ToString();
				} 
				catch(Exception) 
				{
					MessageBox.Show("Please enter a valid integer value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Holds a double value, such as a slide duration in seconds; dValue is what ParseTree
		/// reads.
		/// </summary>
		private class TreeNodeDouble : TreeNode 
		{
			public double dValue;
			TreeNode tnChild;

			public TreeNodeDouble(string strName, double dValue) : base(strName)
			{
				this.dValue = dValue;
				tnChild = new TreeNodeEditable(this, dValue.ToString());
				Nodes.Add(tnChild);
				Expand();
			}

			public void Edit()
			{
				Expand();

				// set up edit dialog
				EditDialog dlg = new EditDialog();
				dlg.tbValue.Text = dValue.ToString();
				dlg.Text = "Change " + base.Text;

				// show edit dialog
				if(dlg.ShowDialog() != DialogResult.OK)
					return;

				// try to convert edited value to double
				try 
				{
					// Parsing follows the current culture, unlike the invariant culture Smil uses
					// for files, so the local decimal separator is expected here; on failure the
					// old value stays.
					dValue = Convert.ToDouble(dlg.tbValue.Text);
					tnChild.Text = dValue.ToString();
				} 
				catch(Exception) 
				{
					MessageBox.Show("Please enter a valid double value.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Holds free text such as the title or author; the leaf shows "(empty)" when the value is
		/// null or empty.
		/// </summary>
		private class TreeNodeString : TreeNode 
		{
			TreeNode tnChild;
			public string strValue;

			public TreeNodeString(string strName, string strValue) : base(strName)
			{
				this.strValue = strValue;
				if(strValue != null && strValue != "")
					tnChild = new TreeNodeEditable(this, strValue);
				else
					tnChild = new TreeNodeEditable(this, "(empty)");
				Nodes.Add(tnChild);
				Expand();
			}

			public void Edit()
			{
				Expand();

				// set up edit dialog
				EditDialog dlg = new EditDialog();
				dlg.tbValue.Text = strValue;
				dlg.Text = "Change " + base.Text;

				// show edit dialog
				if(dlg.ShowDialog() != DialogResult.OK) 
					return;
				// An empty entry is stored as "" and shown as the placeholder; a null given to the
				// constructor stays null until the first edit confirmed with OK.
				strValue = dlg.tbValue.Text;
				if(strValue != "")
					tnChild.Text = strValue;
				else
					tnChild.Text = "(empty)";
			}
		}

		/// <summary>
		/// Builds one slide's branch in a fixed order: Duration first, then Text and Image, each
		/// with File and Region children, then Audio with File only. ParseTree relies on Duration
		/// being child 0 and on File and Region being children 0 and 1 under each media node.
		/// </summary>
		private class TreeNodeSlide : TreeNode 
		{
			public Smil.Slide slide;

			public TreeNodeSlide(int nSlide, Smil.Slide slide, SmilTree tree) : base("Slide " + nSlide.ToString())
			{
				this.slide = slide;
				
				TreeNode tnDur = new TreeNodeDouble("Duration", slide.dDuration);
				
				TreeNode tnText = new TreeNode("Text");
				TreeNode tnTextFile = new TreeNodeFile("File", slide.strUrlText);
				TreeNode tnTextRegion = new TreeNodeSelectRegion(slide.strTextRegionID, tree);
				tnText.Nodes.Add(tnTextFile);
				tnText.Nodes.Add(tnTextRegion);
				
				TreeNode tnImg = new TreeNode("Image");
				TreeNode tnImgFile = new TreeNodeFile("File", slide.strUrlImage);
				TreeNode tnImgRegion = new TreeNodeSelectRegion(slide.strImageRegionID, tree);
				tnImg.Nodes.Add(tnImgFile);
				tnImg.Nodes.Add(tnImgRegion);

				TreeNode tnAudio = new TreeNode("Audio");
				TreeNode tnAudioFile = new TreeNodeFile("File", slide.strUrlAudio);
				tnAudio.Nodes.Add(tnAudioFile);
				
				Nodes.Add(tnDur);
				Nodes.Add(tnText);
				Nodes.Add(tnImg);
				Nodes.Add(tnAudio);
				Expand();
			}
		}

		/// <summary>
		/// Holds the region ID used by a slide's text or image; the tree reference lets Edit list
		/// the regions currently in the tree.
		/// </summary>
		private class TreeNodeSelectRegion : TreeNode 
		{
			TreeNode tnChild;
			SmilTree tree;
			public string strValue;

			public TreeNodeSelectRegion(string strValue, SmilTree tree) : base("Region")
			{
				this.tree = tree;
				this.strValue = strValue;
				if(strValue != null && strValue != "")
					tnChild = new TreeNodeEditable(this, strValue);
				else
					tnChild = new TreeNodeEditable(this, "(empty)");
				Nodes.Add(tnChild);
				Expand();
			}

			public void Edit()
			{
				Expand();

				// set up select dialog
				SelectDialog dlg = new SelectDialog();
				dlg.Text = "Select a Region";

				// fill combobox with possible choices
				Smil smil = tree.ParseTree();
				foreach(Smil.Region region in smil.arRegions)
					dlg.cbChoose.Items.Add(region.strID);        
			
				// show current value
				dlg.cbChoose.Text = strValue;

				// show dialog
				if(dlg.ShowDialog() != DialogResult.OK)
					return;
				strValue = dlg.cbChoose.Text;
				if(strValue != "")
					tnChild.Text = strValue;
				else
					tnChild.Text = "(empty)";
			}
		}

		/// <summary>
		/// Editing is triggered by selection itself, and AfterSelect fires only when the selection
		/// changes, so reselecting the same node does not reopen a dialog; other nodes toggle
		/// between expanded and collapsed.
		/// </summary>
		public void OnAfterSelect(Object obj, TreeViewEventArgs args)
		{
			TreeNode tnSelected = args.Node;
			
			if(tnSelected is TreeNodeEditable) 
				((TreeNodeEditable) tnSelected).Edit();
			else if(tnSelected is TreeNodeFile) 
				((TreeNodeFile) tnSelected).Edit();
			else if(tnSelected is TreeNodeDouble) 
				((TreeNodeDouble) tnSelected).Edit();
			else if(tnSelected is TreeNodeInteger) 
				((TreeNodeInteger) tnSelected).Edit();
			else if(tnSelected is TreeNodeSelectRegion) 
				((TreeNodeSelectRegion) tnSelected).Edit();
			else if(tnSelected is TreeNodeString) 
				((TreeNodeString) tnSelected).Edit();
			else if(tnSelected.IsExpanded)
				tnSelected.Collapse();
			else 
				tnSelected.Expand();
		}
		
		#endregion

		#region Tree conversion
		/// <summary>
		/// Replaces the whole tree; BeginUpdate and EndUpdate bracket the rebuild so the control
		/// repaints once at the end.
		/// </summary>
		public void ShowSmil(Smil smil) 
		{
			// make sure we don't redraw
			BeginUpdate();
			
			// clear nodes; the selection is dropped first, so no AfterSelect runs on a half-cleared tree
			SelectedNode = null;
			Nodes.Clear();
			
			// add properties node
			TreeNode tnProp = new TreeNode("Properties");
			TreeNode tnTitle = new TreeNodeString("Title", smil.strTitle);
			TreeNode tnAuthor = new TreeNodeString("Author", smil.strAuthor);
			tnProp.Nodes.Add(tnTitle);
			tnProp.Nodes.Add(tnAuthor);

			// add size node
			TreeNode tnSize = new TreeNode("Size");
			TreeNode tnWidth = new TreeNodeInteger("Width", smil.nWidth);
			TreeNode tnHeight = new TreeNodeInteger("Height", smil.nHeight);
			tnSize.Nodes.Add(tnWidth);
			tnSize.Nodes.Add(tnHeight);
			tnProp.Nodes.Add(tnSize);
			tnWidth.Expand();
			tnHeight.Expand();
			
			// add region node
			foreach(Smil.Region region in smil.arRegions) 
			{
				// This label is the only place the region ID is kept; ParseTree recovers it by
				// removing the "Region " text.
				string strName = String.Format("Region {0}",region.strID);
				TreeNode tn = new TreeNode(strName);
				TreeNode tnWD = new TreeNodeInteger("Width", region.nWidth);
				TreeNode tnHE = new TreeNodeInteger("Height", region.nHeight);
				TreeNode tnTO = new TreeNodeInteger("Top", region.nTop);
				TreeNode tnLE = new TreeNodeInteger("Left", region.nLeft);
				tn.Nodes.Add(tnWD);
				tn.Nodes.Add(tnHE);
				tn.Nodes.Add(tnTO);
				tn.Nodes.Add(tnLE);
				tnProp.Nodes.Add(tn);
			}

			// add properties node to tree and expand
			Nodes.Add(tnProp);
			tnProp.Expand();

			// add slide nodes
			int nSlide = 0;
			foreach(Smil.Slide slide in smil.arSlides) 
			{
				nSlide++;
				TreeNode tn = new TreeNodeSlide(nSlide, slide, this);
				Nodes.Add(tn);
			}

			// reset updates
			EndUpdate();
		}

		/// <summary>
		/// Reads a new Smil from the tree by position: Nodes[0] is Properties, whose children 0 and
		/// 1 are Title and Author, child 2 is Size and children from 3 on are regions, and every
		/// later top-level node is a slide. An empty tree or any other layout fails with an index
		/// or cast exception.
		/// </summary>
		public Smil ParseTree() 
		{
			Smil smil = new Smil();

			TreeNode tnProp = Nodes[0];
			smil.strTitle = ((TreeNodeString) tnProp.Nodes[0]).strValue;
			smil.strAuthor = ((TreeNodeString) tnProp.Nodes[1]).strValue;
			smil.nWidth = ((TreeNodeInteger) tnProp.Nodes[2].Nodes[0]).nValue;
			smil.nHeight = ((TreeNodeInteger) tnProp.Nodes[2].Nodes[1]).nValue;
			smil.arRegions = new Smil.Region[0];
			for(int i=3;i<tnProp.GetNodeCount(false);i++) 
			{
				Smil.Region region = new Smil.Region();
				// Example: a branch labelled "Region text1" yields the ID "text1".
				region.strID = tnProp.Nodes[i].Text.Replace("Region ","");
				region.nWidth = ((TreeNodeInteger) tnProp.Nodes[i].Nodes[0]).nValue;
				region.nHeight = ((TreeNodeInteger) tnProp.Nodes[i].Nodes[1]).nValue;
				region.nTop = ((TreeNodeInteger) tnProp.Nodes[i].Nodes[2]).nValue;
				region.nLeft = ((TreeNodeInteger) tnProp.Nodes[i].Nodes[3]).nValue;
				smil.AddRegion(region);
			}

			// With Properties plus three slide nodes the count is 4, so nSlides is 3 and slides
			// are read from Nodes[1] to Nodes[3].
			int nSlides = GetNodeCount(false)-1;
			smil.arSlides = new Smil.Slide[0];
			for(int i=0;i<nSlides;i++) 
			{
				Smil.Slide slide = new Smil.Slide();
				TreeNode tnSlide = Nodes[i+1];
				slide.dDuration = ((TreeNodeDouble) tnSlide.Nodes[0]).dValue;
				
				for(int j=1;j<tnSlide.GetNodeCount(false);j++) 
				{
					// Media branches are matched by label rather than position; a slide without
					// one leaves the matching Slide fields null.
					switch(tnSlide.Nodes[j].Text) 
					{
							case "Text":
								slide.strUrlText = ((TreeNodeFile) tnSlide.Nodes[j].Nodes[0]).strFile;
								slide.strTextRegionID = ((TreeNodeSelectRegion) tnSlide.Nodes[j].Nodes[1]).strValue;
								break;
							case "Image":
								slide.strUrlImage = ((TreeNodeFile) tnSlide.Nodes[j].Nodes[0]).strFile;
								slide.strImageRegionID = ((TreeNodeSelectRegion) tnSlide.Nodes[j].Nodes[1]).strValue;
								break;
							case "Audio":
								slide.strUrlAudio = ((TreeNodeFile) tnSlide.Nodes[j].Nodes[0]).strFile;
								break;
					}
				}
				smil.AddSlide(slide);
			}

			return smil;			
		}
		#endregion
	}
}
