/*
 * Shows a caught exception in the shared error dialog, owned by the given window.
 */
using System;
using System.Windows.Forms;

using Branevik.Lib.Util;

namespace Branevik.TraMap
{
	public static class Helper
	{
		public static void HandleException(IWin32Window owner, Exception e)
		{
			GuiUtility.ShowExceptionDialog(owner, e);
		}
	}
}
