using System.Windows.Forms;

namespace Branevik.Lib.Util
{
	/// <summary>
	/// Message boxes shared by the programs; the caption is the running program's product name.
	/// </summary>
	public static class GuiUtility
	{
		public static void ShowErrorDialog(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void ShowInfoDialog(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
