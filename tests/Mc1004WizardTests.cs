using System;
using System.IO;
using System.Windows.Forms;
using Branevik.Lib.Util;
using Branevik.Service1004mc.Gui;
using Branevik.Tests.Support;
using Xunit;

namespace Branevik.Tests
{
	public class Mc1004WizardTests
	{
		[Fact]
		public void IntroNextShowsTheProviderPageWithTheAccountsStates()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					// Next shows the busy page while the login call runs. The provider page
					// appears only when that call returns, hence the wait.
					w.Next.PerformClick();
					Assert.IsType<BusyWizardControl>(w.Current);
					MlsWizardControl mls = w.WaitFor<MlsWizardControl>();
					// Assert.Equal on arrays also checks order, so the states must come as IL then
					// WI.
					Assert.Equal(new object[] { "IL", "WI" }, Ui.Get<ComboBox>(mls, "statesDropDown").Items.Cast());
					// The expiry is a local short date 365 days after today's UTC date, shown
					// after four leading spaces.
					string expires = DateTime.UtcNow.Date.AddDays(365).ToShortDateString();
					Assert.Equal("    Expires: " + expires, Ui.Get<ToolStripStatusLabel>(w.Form, "expireDateLabel").Text);
					// A normal account logs in without any message box.
					Assert.Empty(Ui.Messages);
				}
			});
		}

		[Theory]
		[InlineData("fewleft", "You have 3 lookups remaining.")]
		[InlineData("expiring", "Your account has 5 days remaining until")]
		public void FewLookupsOrDaysLeftAreNoticed(string user, string notice)
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard(user))
				{
					w.NextTo<MlsWizardControl>();
					Ui.WaitFor(() => Ui.Messages.Count > 0);
					// Line breaks are turned into spaces, so a notice wrapped over several lines
					// still matches the expected start.
					Assert.StartsWith(notice, Ui.Messages[0].Replace(Environment.NewLine, " "));
					Assert.Contains("(555) 010-1004", Ui.Messages[0]);
				}
			});
		}

		/// <summary>
		/// A wrong password and an expired account both fail the login. The error is shown, the
		/// wizard returns to the intro page and Next is enabled again.
		/// </summary>
		[Theory]
		[InlineData("appraiser", "wrong", "Invalid user name or password.")]
		[InlineData("expired", "password1", "Your account expired on")]
		public void LoginErrorIsShownAndTheWizardStaysOnTheIntroPage(string user, string password, string error)
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard(user, password))
				{
					w.Next.PerformClick();
					Ui.WaitFor(() => Ui.Messages.Count > 0);
					Assert.StartsWith(error, Ui.Messages[0]);
					// The return to the intro page also happens in the background, so the test
					// waits for it instead of asserting it at once.
					Ui.WaitFor(() => w.Current is IntroWizardControl);
					Assert.True(w.Next.Enabled);
				}
			});
		}

		[Fact]
		public void CancelOnTheBusyPageReturnsToTheIntroPageWithNextCountingDown()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					// A one-second delay on every answer keeps the login call running long enough
					// to click Cancel on the busy page.
					w.Server.Delay = 1000;
					w.Next.PerformClick();
					Assert.IsType<BusyWizardControl>(w.Current);
					// While the busy page is shown, the Next button acts as Cancel.
					Assert.Equal("&Cancel", w.Next.Text);
					w.Next.PerformClick();
					Assert.IsType<IntroWizardControl>(w.Current);
					// After cancelling, Next stays disabled and counts down in its caption,
					// starting from 5.
					Assert.False(w.Next.Enabled);
					Assert.Equal("&Next (5)", w.Next.Text);
					// After 1.8 seconds of pumping, one tick has passed, so the caption shows 4.
					// The cancelled call's answer, due after one second, must not change the page
					// or show a message.
					Ui.Pump(1800);
					Assert.IsType<IntroWizardControl>(w.Current);
					Assert.Empty(Ui.Messages);
					Assert.Equal("&Next (4)", w.Next.Text);
					// When the countdown ends, Next is enabled again and its caption loses the
					// count.
					Ui.WaitFor(() => w.Next.Enabled, 10);
					Assert.Equal("&Next", w.Next.Text);
				}
			});
		}

		[Fact]
		public void ProviderPageListsTheStatesProvidersAndKeepsTheChoice()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					MlsWizardControl mls = w.NextTo<MlsWizardControl>();
					// Next without a chosen provider shows a message and keeps the same page.
					w.Next.PerformClick();
					Assert.Equal(new[] { "An MLS provider must be selected from the list before proceeding." }, Ui.Messages);
					Assert.Same(mls, w.Current);

					// The list for Illinois holds two providers, an empty entry, and a Calculation
					// Verification File entry.
					ListBox providers = w.ChooseState(mls, "IL");
					Assert.Equal(new[] { "Central Illinois Regional MLS", "Chicago Area MLS", "", "Calculation Verification File" },
						Array.ConvertAll(providers.Items.Cast(), i => i.ToString()));

					// Index 2 is the empty entry, which leaves Next disabled; index 1 is a
					// provider, which enables it.
					providers.SelectedIndex = 2;
					Assert.False(w.Next.Enabled);
					providers.SelectedIndex = 1;
					Assert.True(w.Next.Enabled);
					w.NextTo<OptionsWizardControl>();
					// The chosen state and provider are in the settings by the time the options
					// page is reached.
					Assert.Equal("IL", w.Settings.State);
					Assert.Equal("Chicago Area MLS", w.Settings.Mls);

					// Two clicks on Back return to the intro page, and Next is clicked again only
					// once it is enabled.
					w.Back.PerformClick();
					w.Back.PerformClick();
					Ui.WaitFor(() => w.Next.Enabled, 10);
					mls = w.NextTo<MlsWizardControl>();
					providers = Ui.Get<ListBox>(mls, "providersListBox");
					// The saved provider is selected only after the providers have loaded, so the
					// test waits for a selection.
					Ui.WaitFor(() => providers.SelectedItem != null);
					Assert.Equal("IL", Ui.Get<ComboBox>(mls, "statesDropDown").SelectedItem);
					Assert.Equal("Chicago Area MLS", providers.SelectedItem.ToString());
				}
			});
		}

		[Fact]
		public void ReportOptionsAreSavedAndShownAgain()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					// ToUpload passes the options page once with its defaults, and Back returns to
					// it for editing.
					w.ToUpload();
					w.Back.PerformClick();
					OptionsWizardControl options = Assert.IsType<OptionsWizardControl>(w.Current);
					// The picker is given 3 pm, but the settings should keep only the date,
					// 2026-06-30.
					Ui.Get<DateTimePicker>(options, "analysisDatePicker").Value = new DateTime(2026, 6, 30, 15, 0, 0);
					// The test expects that checking "settledRadioButton" makes CountPendingSales
					// true.
					Ui.Get<RadioButton>(options, "settledRadioButton").Checked = true;
					Ui.Get<CheckBox>(options, "chartsCheckBox").Checked = false;
					w.NextTo<UploadWizardControl>();
					Assert.Equal(new DateTime(2026, 6, 30), w.Settings.ListingSearchDate);
					Assert.True(w.Settings.CountPendingSales);
					Assert.False(w.Settings.TransferToMarketAnalysisCharts);

					// Two clicks on Back lead to the provider page, and Next returns to the
					// options page, which must show the saved values again.
					w.Back.PerformClick();
					w.Back.PerformClick();
					options = w.NextTo<OptionsWizardControl>();
					Assert.Equal(new DateTime(2026, 6, 30), Ui.Get<DateTimePicker>(options, "analysisDatePicker").Value.Date);
					Assert.True(Ui.Get<RadioButton>(options, "settledRadioButton").Checked);
					Assert.False(Ui.Get<CheckBox>(options, "chartsCheckBox").Checked);
				}
			});
		}

		[Fact]
		public void UploadNeedsAMarketFileThenReadsBothAndRemembersTheirFolders()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					UploadWizardControl upload = w.ToUpload();
					// Next without a market file shows a message and keeps the upload page.
					w.Next.PerformClick();
					Assert.Equal(new[] { "A market listing file must be selected before proceeding." }, Ui.Messages);
					Assert.Same(upload, w.Current);

					// The market file is copied into a new, uniquely named temporary folder, so
					// its remembered folder can be told apart from the condo file's data folder.
					string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
					File.Copy(Path.Combine(McWizard.Data, "market-sample.csv"), Path.Combine(folder, "market.csv"));
					McWizard.ChooseFile(upload, "market", Path.Combine(folder, "market.csv"));
					McWizard.ChooseFile(upload, "condo", Path.Combine(McWizard.Data, "condo-sample.csv"));
					AnalyzeWizardControl analyze = w.NextTo<AnalyzeWizardControl>();
					// The analyze page keeps each whole file as Base64 in the named members.
					Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(folder, "market.csv"))), Ui.Get<string>(analyze, "marketListingsBase64"));
					Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(McWizard.Data, "condo-sample.csv"))), Ui.Get<string>(analyze, "condoListingsBase64"));
					Assert.Equal("&Analyze", w.Next.Text);
					Assert.Equal(folder, w.Settings.MarketFileDirectory);
					// The remembered condo folder is the data folder without any trailing slash.
					Assert.Equal(McWizard.Data.TrimEnd('/'), w.Settings.CondoFileDirectory);
				}
			});
		}

		/// <summary>
		/// Runs the wizard from the intro page to the Complete page with both sample files, an
		/// analysis date of 2026-06-30 and the given chart and pending-sales options. It then
		/// clicks Finish, waits for the form to hide and returns an IniFile on the report file.
		/// </summary>
		private static IniFile Analyze(bool charts, bool pendingAsSold)
		{
			IniFile report = null;
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					// These are set before ToUpload passes the options page, so that page shows
					// them and carries them on.
					w.Settings.ListingSearchDate = new DateTime(2026, 6, 30);
					w.Settings.TransferToMarketAnalysisCharts = charts;
					w.Settings.CountPendingSales = pendingAsSold;
					UploadWizardControl upload = w.ToUpload();
					McWizard.ChooseFile(upload, "market", Path.Combine(McWizard.Data, "market-sample.csv"));
					McWizard.ChooseFile(upload, "condo", Path.Combine(McWizard.Data, "condo-sample.csv"));
					w.NextTo<AnalyzeWizardControl>();
					// Next on the analyze page sends the analysis, and the Complete page appears
					// once the answer returns.
					w.NextTo<CompleteWizardControl>();
					Assert.Empty(Ui.Messages);
					Assert.Equal("&Finish", w.Next.Text);
					Assert.Equal("    Expires: " + DateTime.UtcNow.Date.AddDays(365).ToShortDateString(), Ui.Get<ToolStripStatusLabel>(w.Form, "expireDateLabel").Text);
					report = new IniFile(w.Report);
					w.Next.PerformClick();
					Ui.WaitFor(() => !w.Form.Visible);
				}
			});
			return report;
		}

		[Fact]
		public void AnalyzeWritesTheServicesResultIntoTheReport()
		{
			IniFile report = Analyze(true, false);
			Assert.Equal("4", report.GetPrivateProfileString("URAR", "QTY,~LIST_COMPS", null));
			Assert.Equal("219000", report.GetPrivateProfileString("URAR", "MEA,SB,27,DO,~MIN", null));
			Assert.Equal("275000", report.GetPrivateProfileString("URAR", "MEA,SB,27,DO,~MAX", null));
			Assert.Equal("9", report.GetPrivateProfileString("URAR", "QTY,~SALES_COMPS", null));
			Assert.Equal("185000", report.GetPrivateProfileString("URAR", "MEA,SB,26,DO,~MIN", null));
			Assert.Equal("255000", report.GetPrivateProfileString("URAR", "MEA,SB,26,DO,~MAX", null));
			// Sales over the last 12 months split into 3 for months 1-3, 2 for months 4-6 and 4
			// for months 7-12. Together they make the 9 in QTY,~SALES_COMPS.
			Assert.Equal("3", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_SALES_INV_1_3", null));
			// For months 1-3, 3 sales over 3 months give an absorption rate of 1 a month, and 4
			// listings at that rate give 4 months of supply. MAC_TEXT_2 below follows the same
			// rule: 4/6 = 0.67, 2/3 = 0.67 and 3/3 = 1.
			Assert.Equal("1", report.GetPrivateProfileString("1004MC", "1004MC_ABSORPTION_RATE_INV_1_3", null));
			Assert.Equal("4", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_LISTINGS_INV_1_3", null));
			Assert.Equal("4", report.GetPrivateProfileString("1004MC", "1004MC_MONTHS_OF_UNIT_SUPPLY_INV_1_3", null));
			Assert.Equal("4", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_SALES_INV_7_12", null));
			Assert.Equal("236000", report.GetPrivateProfileString("1004MC", "1004MC_MEDIAN_SALE_PRICE_INV_1_3", null));
			// Only the start is checked, so any decimals after 98 are allowed.
			Assert.StartsWith("98", report.GetPrivateProfileString("1004MC", "1004MC_MEDIAN_SALE_PRICE_PERCENT_INV_1_3", null));
			Assert.Equal("1", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_SALES_CONDO_1_3", null));
			Assert.StartsWith("9 sales in the 12 months before 2026-06-30", report.GetPrivateProfileString("1004MC", "1004MC_SUMMARY_OF_ABOVE", null));
			Assert.Equal("Total Sales", report.GetPrivateProfileString("MAC", "MAC_TITLE_1", null));
			Assert.Equal("months 7-12: 4; months 4-6: 2; months 1-3: 3", report.GetPrivateProfileString("MAC", "MAC_TEXT_1", null));
			Assert.Equal("months 7-12: 0.67; months 4-6: 0.67; months 1-3: 1", report.GetPrivateProfileString("MAC", "MAC_TEXT_2", null));
			// Each of the five chart images must exist and be a JPEG. The stored path is opened
			// with its backslashes turned into slashes.
			for(int i = 1; i <= 5; i++)
			{
				string image = report.GetPrivateProfileString("Images", "MAC_IMAGE" + i, null);
				Assert.True(File.Exists(image), image);
				using(System.Drawing.Image jpeg = System.Drawing.Image.FromFile(image.Replace('\\', '/')))
				{
					Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, jpeg.RawFormat.Guid);
				}
			}
		}

		[Fact]
		public void WithoutChartsNoChartIsWrittenAndPendingSalesCountWhenAsked()
		{
			// Counting pending sales as sold moves one listing of months 1-3 into sales. That
			// gives 4 sales and 3 listings, against 3 and 4 in the test above.
			IniFile report = Analyze(false, true);
			Assert.Equal("4", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_SALES_INV_1_3", null));
			Assert.Equal("3", report.GetPrivateProfileString("1004MC", "1004MC_TOTAL_LISTINGS_INV_1_3", null));
			// Without charts the MAC title key is absent and reads as null, while the image key
			// reads as an empty string.
			Assert.Null(report.GetPrivateProfileString("MAC", "MAC_TITLE_1", null));
			Assert.Equal("", report.GetPrivateProfileString("Images", "MAC_IMAGE1", null));
		}

		[Fact]
		public void BackReturnsStepByStep()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					UploadWizardControl upload = w.ToUpload();
					// Only the market file is chosen, which is enough to reach the analyze page.
					McWizard.ChooseFile(upload, "market", Path.Combine(McWizard.Data, "market-sample.csv"));
					w.NextTo<AnalyzeWizardControl>();
					w.Back.PerformClick();
					Assert.Same(upload, w.Current);
					w.Back.PerformClick();
					Assert.IsType<OptionsWizardControl>(w.Current);
					w.Back.PerformClick();
					Assert.IsType<MlsWizardControl>(w.Current);
					w.Back.PerformClick();
					Assert.IsType<IntroWizardControl>(w.Current);
					// The intro page is the first page, so Back is disabled there.
					Assert.False(w.Back.Enabled);
				}
			});
		}
		/// <summary>
		/// Mono here cannot hand an address to a browser: Process.Start of the help address fails,
		/// and the wizard reports that and stays where it is.
		/// </summary>
		[Fact]
		public void HelpButtonAndIntroLinkTryToOpenTheHelpAddress()
		{
			Ui.Run(() =>
			{
				using(McWizard w = new McWizard())
				{
					Button help = null;
					foreach(Control c in w.Form.Controls)
					{
						// The Help button is found by its caption one level below the form's
						// controls; if several match, the last one wins.
						foreach(Control b in c.Controls) help = b.Text == "&Help" ? (Button)b : help;
					}
					help.PerformClick();
					LinkLabel link = null;
					foreach(Control c in w.Current.Controls) link = c as LinkLabel ?? link;
					// OnLinkClicked is not public, so reflection raises the link's click as a
					// user's click would.
					typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
					// Both attempts fail the same way and each one shows a message.
					Assert.Equal(new[] { "Cannot find the specified file", "Cannot find the specified file" }, Ui.Messages);
					Assert.IsType<IntroWizardControl>(w.Current);
				}
			});
		}
	}

	/// <summary>
	/// Copies the items of a ComboBox or ListBox into an object array, so Assert.Equal and
	/// Array.ConvertAll can work on them.
	/// </summary>
	internal static class ItemsExtensions
	{
		public static object[] Cast(this System.Collections.IList items)
		{
			object[] array = new object[items.Count];
			items.CopyTo(array, 0);
			return array;
		}
	}
}
