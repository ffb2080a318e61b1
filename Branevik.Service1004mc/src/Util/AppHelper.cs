/*
 * Reads and writes the wizard's saved choices as strings in one named section of the configuration
 * reached through TraSettings.Config. Each property reads the stored value on every get and writes
 * it on every set, with no caching. Each one supplies a default when the value is missing or can't
 * be parsed. The class also names the two required form IDs and sends exceptions to a dialog.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Branevik.Lib.Tra;
using Branevik.Lib.Util;

namespace Branevik.Service1004mc.Util
{
	public class AppHelper : AppVariablesBase
	{
		private const string INI_CONFIG_SECTION = "1004MC Service";
		private const string LISTING_SEARCH_DATE_KEY = "ListingSearchDate";
		private const string COUNT_PENDING_SALES_KEY = "CountPendingSales";
		private const string TRANSFER_TO_MARKET_ANALYSIS_CHARTS_KEY = "TransferToMarketAnalysisCharts";
		private const string STATE_KEY = "State";
		private const string MLS_KEY = "Mls";
		private const string MARKET_FILE_DIRECTORY_KEY = "MarketFileDirectory";
		private const string CONDO_FILE_DIRECTORY_KEY = "CondoFileDirectory";

		public readonly TraConfig TraSettings;
		public const string MARKET_CONDITIONS_FORM_ID = "1004MC";
		public const string MARKET_ANALYSIS_CHARTS_FORM_ID = "MAC";

		#region Properties

		public string HelpUrl
		{
			get
			{
				return Branevik.Service1004mc.Properties.Settings.Default.HelpUrl;
			}
		}

		public DateTime ListingSearchDate
		{
			get
			{
				// The setter's ToString and this TryParse both use the current culture, so the
				// value round-trips as long as the culture doesn't change. A missing or unparsable
				// value gives today's date at midnight.
				string value = TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, LISTING_SEARCH_DATE_KEY, string.Empty);
				DateTime candidate;
				if(DateTime.TryParse(value, out candidate))
				{
					return candidate;
				}
				return DateTime.Now.Date;
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, LISTING_SEARCH_DATE_KEY, value.ToString());
			}
		}

		public bool CountPendingSales
		{
			get
			{
				string value = TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, COUNT_PENDING_SALES_KEY, string.Empty);
				bool candidate;
				// The setter writes True or False, which bool.TryParse accepts in any letter case.
				// Values such as 1 or yes fall back to false.
				if(bool.TryParse(value, out candidate))
				{
					return candidate;
				}
				return false;
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, COUNT_PENDING_SALES_KEY, value.ToString());
			}
		}

		public bool TransferToMarketAnalysisCharts
		{
			get
			{
				string value = TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, TRANSFER_TO_MARKET_ANALYSIS_CHARTS_KEY, string.Empty);
				bool candidate;
				if(bool.TryParse(value, out candidate))
				{
					return candidate;
				}
				// Unlike CountPendingSales, a missing or unreadable value here defaults to true.
				return true;
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, TRANSFER_TO_MARKET_ANALYSIS_CHARTS_KEY, value.ToString());
			}
		}

		public string State
		{
			get
			{
				return TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, STATE_KEY, string.Empty);
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, STATE_KEY, value);
			}
		}

		public string Mls
		{
			get
			{
				return TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, MLS_KEY, string.Empty);
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, MLS_KEY, value);
			}
		}

		public string MarketFileDirectory
		{
			get
			{
				string value = TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, MARKET_FILE_DIRECTORY_KEY, string.Empty);
				// Directory.Exists returns false for an empty path, so an unset key or a deleted
				// folder falls back to the user's desktop. The fallback is not written back to the
				// configuration.
				if(!System.IO.Directory.Exists(value))
				{
					value = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				}
				return value;
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, MARKET_FILE_DIRECTORY_KEY, value);
			}
		}

		public string CondoFileDirectory
		{
			get
			{
				string value = TraSettings.Config.GetPrivateProfileString(INI_CONFIG_SECTION, CONDO_FILE_DIRECTORY_KEY, string.Empty);
				if(!System.IO.Directory.Exists(value))
				{
					value = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
				}
				return value;
			}
			set
			{
				TraSettings.Config.WritePrivateProfileString(INI_CONFIG_SECTION, CONDO_FILE_DIRECTORY_KEY, value);
			}
		}
		#endregion

		public string[] GetRequiredAddendaIds()
		{
			// A new array is built on each call, so a caller that changes it doesn't affect later
			// calls.
			string[] addendaIds = new string[]
			{
				MARKET_CONDITIONS_FORM_ID,
				MARKET_ANALYSIS_CHARTS_FORM_ID
			};
			return addendaIds;
		}

		/// <summary>
		/// This is static so event handlers in any class can report an exception through one dialog
		/// owned by the given window.
		/// </summary>
		public static void HandleException(System.Windows.Forms.IWin32Window owner, Exception e)
		{
			GuiUtility.ShowExceptionDialog(owner, e);
		}
		public AppHelper() : base("2009", 9.1f)
		{
			// TraSettings is created here, before any property reads the configuration through it.
			this.TraSettings = new TraConfig();
		}
	}
}
