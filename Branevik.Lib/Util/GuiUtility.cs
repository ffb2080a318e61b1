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

		/// <summary>
		/// The exception's message as an error; SOAP faults get a prefix so the user can tell a
		/// service-side error from a local one.
		/// </summary>
		public static void ShowExceptionDialog(IWin32Window owner, System.Exception e)
		{
			string message = null;
			if(e is System.Web.Services.Protocols.SoapException)
			{
				message = string.Format("BRANEVIK Service Error:  {0}", e.Message);
			}
			else
			{
				message = e.Message;
			}
			ShowErrorDialog(owner, message);
		}

		public static void ShowInfoDialog(IWin32Window owner, string message)
		{
			MessageBox.Show(owner, message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
