using System;
using System.Windows.Forms;
using MMS;

namespace SmilTabHost
{
  /// <summary>
  /// Example program: a window that hosts MMS.SmilTabControl and enables it.
  /// </summary>
  public class SmilTabHost : Form
  {
    public SmilTabHost()
    {
      this.Text = "SmilTabControl example";
      this.ClientSize = new System.Drawing.Size(300, 100);

      SmilTabControl tabs = new SmilTabControl();
      tabs.Dock = DockStyle.Fill;
      // The control starts disabled; its host enables it.
      tabs.Enabled = true;
      Controls.Add(tabs);
    }

    [STAThread]
    static void Main()
    {
      Application.Run(new SmilTabHost());
    }
  }
}
