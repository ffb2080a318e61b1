using System;
using System.Windows.Forms;

using Branevik.Lib.Util;

namespace Branevik.TraMap
{
	public static class Helper
	{
		public static void HandleException(IWin32Window owner, Exception e)
		{
			string message = null;
			// SOAP faults get a prefix so the user can tell a service-side error from a local one.
			if(e is System.Web.Services.Protocols.SoapException)
			{
				message = string.Format("BRANEVIK Service Error:  {0}", e.Message);
			}
			else
			{
				message = e.Message;
			}
			GuiUtility.ShowErrorDialog(owner, message);
		}
	}
}
