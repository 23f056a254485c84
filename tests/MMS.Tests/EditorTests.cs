using System.Windows.Forms;
using MMS;
using PDADisplay;
using Xunit;

public class EditorTests
{
	static Editor Start()
	{
		Editor editor = new Editor();
		editor.Show();
		Ui.Pump(200);
		return editor;
	}

	static void Click(Editor editor, int nMenu, int nItem)
	{
		editor.Menu.MenuItems[nMenu].MenuItems[nItem].PerformClick();
		Ui.Pump(200);
	}

	[Fact]
	public void StartShowsDefaultMessage()
	{
		using (Editor editor = Start())
		{
			SmilTree tree = Ui.Find<SmilTree>(editor);
			Assert.Equal(new[] { "Properties", "Slide 1" }, new[] { tree.Nodes[0].Text, tree.Nodes[1].Text });
			Smil smil = Ui.Find<PDA_Display>(editor).smilDocument;
			Assert.Equal(new[] { "Image", "Text" }, smil.GetRegions());
			Assert.Equal(new[] { 120, 133, 120, 66, 133 }, new[] { smil.arRegions[0].nWidth, smil.arRegions[0].nHeight, smil.arRegions[1].nWidth, smil.arRegions[1].nHeight, smil.arRegions[1].nTop });
			Assert.Equal(5.0, smil.arSlides[0].dDuration);
		}
	}

	[Fact]
	public void NewSlideAddsSlide2()
	{
		using (Editor editor = Start())
		{
			Click(editor, 1, 0);
			SmilTree tree = Ui.Find<SmilTree>(editor);
			Assert.Equal("Slide 2", tree.Nodes[2].Text);
		}
	}
}
