using System;
using System.Windows.Forms;

namespace Branevik.Lib.WindowsUI.Control
{
	/// <summary>
	/// While it lives, the progress bar runs and the description says that work is under way.
	/// </summary>
	public class BusyControl : IDisposable
	{
		private readonly ToolStripProgressBar progress;
		private readonly ToolStripItem description;

		public BusyControl(ToolStripProgressBar progress, ToolStripItem description)
		{
			this.progress = progress;
			this.description = description;
			progress.Style = ProgressBarStyle.Marquee;
			progress.Visible = true;
			description.Text = "Working...";
			description.Visible = true;
		}

		public void Dispose()
		{
			progress.Visible = false;
			description.Visible = false;
		}
	}
}
