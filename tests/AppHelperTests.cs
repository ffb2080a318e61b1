/*
 * Checks that AppHelper's settings are stored in the "1004MC Service" section of the host
 * configuration that TraConfig reads, and what each setting falls back to when its key is missing
 * or cannot be parsed. Each test first calls Ui.NewHostFolder, which gives it a new host folder.
 */
using System;
using System.IO;
using Branevik.Lib.Tra;
using Branevik.Service1004mc.Util;
using Branevik.Tests.Support;
using Xunit;

namespace Branevik.Tests
{
	public class AppHelperTests
	{
		[Fact]
		public void SettingsAreKeptInTheServiceSectionOfTraIni()
		{
			Ui.NewHostFolder();
			string folder = Path.GetTempPath();
			AppHelper settings = new AppHelper();
			settings.ListingSearchDate = new DateTime(2026, 3, 31);
			settings.CountPendingSales = true;
			settings.TransferToMarketAnalysisCharts = false;
			settings.State = "IL";
			settings.Mls = "Central Illinois MLS";
			settings.MarketFileDirectory = folder;
			settings.CondoFileDirectory = folder;

			// Nothing is saved explicitly, so this second instance sees the values only if each
			// setter above writes through at once.
			AppHelper again = new AppHelper();
			Assert.Equal(new DateTime(2026, 3, 31), again.ListingSearchDate);
			Assert.True(again.CountPendingSales);
			Assert.False(again.TransferToMarketAnalysisCharts);
			Assert.Equal("IL", again.State);
			Assert.Equal("Central Illinois MLS", again.Mls);
			Assert.Equal(folder, again.MarketFileDirectory);
			Assert.Equal(folder, again.CondoFileDirectory);
			// Reading the raw value outside AppHelper pins the section name and the key.
			Assert.Equal("IL", new TraConfig().Config.GetPrivateProfileString("1004MC Service", "State", null));
		}

		[Fact]
		public void MissingOrBadValuesFallBack()
		{
			Ui.NewHostFolder();
			TraConfig tra = new TraConfig();
			// These are three unparseable values: a non-date, a non-boolean and a folder that does
			// not exist. The chart flag, State and the condo folder are left unwritten, so both
			// kinds of fallback are covered.
			tra.Config.WritePrivateProfileString("1004MC Service", "ListingSearchDate", "not a date");
			tra.Config.WritePrivateProfileString("1004MC Service", "CountPendingSales", "maybe");
			tra.Config.WritePrivateProfileString("1004MC Service", "MarketFileDirectory", "/no/such/folder");
			AppHelper settings = new AppHelper();
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

			// The fallbacks are today's date, false for the unparsed flag, true for the unwritten
			// chart flag, an empty state, and the desktop for both folders.
			Assert.Equal(DateTime.Now.Date, settings.ListingSearchDate);
			Assert.False(settings.CountPendingSales);
			Assert.True(settings.TransferToMarketAnalysisCharts);
			Assert.Equal(string.Empty, settings.State);
			Assert.Equal(desktop, settings.MarketFileDirectory);
			Assert.Equal(desktop, settings.CondoFileDirectory);
			Assert.Equal(9.1f, settings.MinTraVersion);
		}
	}
}
