/*
 * Holds a presentation as plain data: title, author, screen size, a list of layout regions and a
 * list of slides. Each slide names optional text, image and audio files and the regions they use.
 * Serialize writes this data as a SMIL XML document, and Deserialize replaces all fields from one.
 * Slides refer to regions by ID string only.
 */
using System;
using System.Globalization;
using System.Xml;

namespace MMS
{
	/// <summary>
	/// An in-memory representation of a SMIL-presentation,
	/// with methods for storing and loading SMIL files
	/// </summary>
	public class Smil
	{
		#region Structure definitions for SMIL-file
		/// <summary>
		/// One layout rectangle, identified by strID, which slides name to place their text or
		/// image.
		/// </summary>
		public struct Region 
		{
			public string strID;
			public int    nWidth;
			public int    nHeight;
			public int    nLeft;
			public int    nTop;
		}
		
		/// <summary>
		/// One par element of the body; an empty or null file name means the slide has no such
		/// media, and dDuration is in seconds.
		/// </summary>
		public struct Slide 
		{
			public string strUrlText;
			public string strUrlImage;
			public string strUrlAudio;

			public string strTextRegionID;
			public string strImageRegionID;
			public double dDuration;
		}
		#endregion

		#region Public variables
		public string strAuthor;
		public string strTitle;
		public int nWidth;
		public int nHeight;

		/// <summary>
		/// These start empty rather than null, so loops and the Add methods work before anything is
		/// loaded; each add or remove replaces the array instead of growing it in place.
		/// </summary>
		public Region[] arRegions = new Region[0];
		public Slide[] arSlides = new Slide[0];
		#endregion

		#region Public methods
		/// <summary>
		/// A new presentation is 120 wide and 200 high, with empty title and author.
		/// </summary>
		public Smil()
		{
			strAuthor = strTitle = String.Empty;
			nWidth = 120; 
			nHeight = 200;
		}

		/// <summary>
		/// Builds the whole document in memory and writes it once at the end; Save overwrites any
		/// existing file. Slides become par elements in array order.
		/// </summary>
		public void Serialize(string strFilename) 
		{
			XmlDocument doc = new XmlDocument();

			// <smil>
			XmlElement smil = doc.CreateElement("smil");
			doc.AppendChild(smil);

			// <head>
			XmlElement head = doc.CreateElement("head");
			smil.AppendChild(head);

			// meta 
			XmlElement title = doc.CreateElement("meta");
			title.SetAttribute("name","title");
			title.SetAttribute("content",strTitle);
			head.AppendChild(title);

			XmlElement author = doc.CreateElement("meta");
			author.SetAttribute("name","author");
			author.SetAttribute("content",strAuthor);
			head.AppendChild(author);

			// layout
			XmlElement layout = doc.CreateElement("layout");
			XmlElement root = doc.CreateElement("root-layout");
			root.SetAttribute("width",nWidth.ToString());
			root.SetAttribute("height",nHeight.ToString());
			layout.AppendChild(root);
			head.AppendChild(layout);

			// regions
			foreach(Region region in arRegions) 
			{
				XmlElement rgn = doc.CreateElement("region");
				rgn.SetAttribute("id",region.strID);
				rgn.SetAttribute("width",region.nWidth.ToString());
				rgn.SetAttribute("height",region.nHeight.ToString());
				rgn.SetAttribute("top",region.nTop.ToString());
				rgn.SetAttribute("left",region.nLeft.ToString());
				layout.AppendChild(rgn);
			}

			// body
			XmlElement body = doc.CreateElement("body");
			smil.AppendChild(body);
			foreach(Slide slide in arSlides) 
			{
				XmlElement par = doc.CreateElement("par");
				// The duration is written as seconds with an "s" suffix and a decimal point in every
				// culture, so 2.5 becomes "2.5s". Deserialize reverses this.
				string strDur = String.Format(CultureInfo.InvariantCulture,"{0}s",slide.dDuration);
				par.SetAttribute("dur",strDur);
				
				// An empty or missing file name omits the element, so a slide can hold any mix of
				// text, image and audio.
				if(slide.strUrlText != null && slide.strUrlText != "") 
				{
					XmlElement text = doc.CreateElement("text");
					text.SetAttribute("src",slide.strUrlText);
					text.SetAttribute("region",slide.strTextRegionID);
					par.AppendChild(text);
				}

				if(slide.strUrlImage != null && slide.strUrlImage != "") 
				{
					XmlElement img = doc.CreateElement("img");
					img.SetAttribute("src",slide.strUrlImage);
					img.SetAttribute("region",slide.strImageRegionID);
					par.AppendChild(img);
				}
				
				if(slide.strUrlAudio != null && slide.strUrlAudio != "") 
				{
					XmlElement audio = doc.CreateElement("audio");
					audio.SetAttribute("src",slide.strUrlAudio);
					par.AppendChild(audio);
				}

				body.AppendChild(par);
			}

			doc.Save(strFilename);
		}

		/// <summary>
		/// Resets every field before reading, so nothing from the previous state survives; a
		/// missing title, author, width or height falls back to "", 160 and 120.
		/// </summary>
		public void Deserialize(string strFilename) 
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, external resources that the file references, such as a DTD, are
			// not fetched.
			doc.XmlResolver = null;
			doc.Load(strFilename);

			strAuthor = "";
			XmlNode node = doc.SelectSingleNode("/smil/head/meta[@name='author']/@content");
			if(node != null) 
				strAuthor = node.Value;
			
			strTitle = "";
			node = doc.SelectSingleNode("/smil/head/meta[@name='title']/@content");
			if(node != null) 
				strTitle = node.Value;

			nWidth = 160;
			node = doc.SelectSingleNode("/smil/head/layout/root-layout/@width");
			if(node != null) 
				nWidth = Convert.ToInt32(node.Value);

			nHeight = 120;
			node = doc.SelectSingleNode("/smil/head/layout/root-layout/@height");
			if(node != null) 
				nHeight = Convert.ToInt32(node.Value);

			arRegions = new Region[0];
			XmlNodeList regions = doc.SelectNodes("/smil/head/layout/region");
			foreach(XmlNode region in regions) 
			{
				Region rg = new Region();
				// Each region must carry id, width, height, top and left; a missing attribute
				// makes the indexer return null, and the read then throws.
				rg.strID = region.Attributes["id"].Value;
				rg.nWidth = Convert.ToInt32(region.Attributes["width"].Value);
				rg.nHeight = Convert.ToInt32(region.Attributes["height"].Value);
				rg.nTop = Convert.ToInt32(region.Attributes["top"].Value);
				rg.nLeft = Convert.ToInt32(region.Attributes["left"].Value);
				AddRegion(rg);
			}

			arSlides = new Slide[0];
			XmlNodeList pars = doc.SelectNodes("/smil/body/par");
			foreach(XmlNode par in pars) 
			{
				Slide slide = new Slide();
				if(par.Attributes["dur"] != null) 
				{
					string strDur = par.Attributes["dur"].Value;
					// Every "s" is removed, so "5s" parses as 5; "500ms" is taken as milliseconds.
					double dUnit = strDur.EndsWith("ms") ? 1000 : 1;
					strDur = strDur.Replace("ms","").Replace("s","");
					slide.dDuration = Convert.ToDouble(strDur, CultureInfo.InvariantCulture) / dUnit;
				}
				
				// Unknown child elements are ignored; a repeated text, img or audio element
				// overwrites the earlier one.
				foreach(XmlNode elem in par.ChildNodes) 
				{
					switch(elem.Name) 
					{
							case "text":
								slide.strUrlText = elem.Attributes["src"].Value;
								slide.strTextRegionID = elem.Attributes["region"].Value;
								break;
							case "img":
								slide.strUrlImage = elem.Attributes["src"].Value;
								slide.strImageRegionID = elem.Attributes["region"].Value;
								break;
							case "audio":
								slide.strUrlAudio = elem.Attributes["src"].Value;
								break;
					}
				}
				AddSlide(slide);
			}
		}

		/// <summary>
		/// Allocates an array one longer and copies into it, so each add costs time proportional to
		/// the slide count, and anyone holding the old array does not see the new slide.
		/// </summary>
		public void AddSlide(Slide slide) 
		{
			Slide[] a = new Slide[arSlides.Length+1];
			Array.Copy(arSlides,0,a,0,arSlides.Length);
			a[arSlides.Length] = slide;
			arSlides = a;
		}

		public void AddRegion(Region region) 
		{
			Region[] a = new Region[arRegions.Length+1];
			Array.Copy(arRegions,0,a,0,arRegions.Length);
			a[arRegions.Length] = region;
			arRegions = a;
		}

		/// <summary>
		/// nNumber is a zero-based index; the slides before and after it are copied around the gap.
		/// Example: removing 1 from four slides copies slide 0, then slides 2 and 3 into positions
		/// 1 and 2.
		/// </summary>
		public void RemoveSlide(int nNumber) 
		{
			Slide[] a = new Slide[arSlides.Length-1];
			if(nNumber > 0)
				Array.Copy(arSlides,0,a,0,nNumber);
			if(nNumber < arSlides.Length-1)
				Array.Copy(arSlides,nNumber+1,a,nNumber,arSlides.Length-nNumber-1);
			arSlides = a;
		}

		/// <summary>
		/// Matches by ID and allocates one slot fewer, so exactly one region should carry the ID;
		/// slides that used it keep the ID unchanged.
		/// </summary>
		public void RemoveRegion(string strRegion) 
		{
			Region[] a = new Region[arRegions.Length-1];
			int j=0;
			foreach(Region r in arRegions) 
				if(r.strID != strRegion)
					a[j++] = r;
			arRegions = a;
		}

		/// <summary>
		/// Returns the IDs in array order as a new array, so changing it does not affect arRegions.
		/// </summary>
		public string[] GetRegions() 
		{
			string[] arRegionIDs = new String[arRegions.Length];
			for(int i=0;i<arRegions.Length;i++)
				arRegionIDs[i] = arRegions[i].strID;
			return arRegionIDs;
		}
		#endregion
	}
}
