/*
 * Sends stored market and condo listing data to the web service and writes the returned analysis
 * into the open report's forms. BeginGetNext subscribes to the completion event, starts the
 * asynchronous request and marks the wizard busy. The handler unsubscribes, then stops on
 * cancellation, a transport error or a login error message; otherwise it updates the status,
 * transfers the data and moves the wizard to the completion step. TransferData holds the toolkit
 * mutex while the transfer passes write cells by map file id, and runs the charts pass only when
 * the constructor flag asks for it.
 */
using System;
using System.Windows.Forms;
using System.IO;

using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;
using Branevik.Service1004mc.Util;
using Branevik.Service1004mc.WebService;
using Branevik.Lib.Deprecated;

namespace Branevik.Service1004mc.Gui
{
	public partial class AnalyzeWizardControl : WizardControlBase
	{
		/// <summary>
		/// Both labels are created in InitializeComponent, and their design-time text holds a {0}
		/// placeholder that the constructor fills with the product name.
		/// </summary>
		private global::System.Windows.Forms.Label descriptionlabel;
		private global::System.Windows.Forms.Label readyLabel;

		/// <summary>
		/// The request inputs are fixed at construction and passed unchanged to
		/// CreateMarketConditionReportAsync, except transferMarketAnalysisCharts, which only
		/// decides whether TransferData runs the charts pass.
		/// </summary>
		private readonly string mcLookupMlsName;
		private readonly DateTime marketAnalysisDate;
		private readonly bool countPendingSalesAsSettled;
		private readonly bool transferMarketAnalysisCharts;
		private readonly string marketListingsBase64;
		private readonly string condoListingsBase64;


		/// <summary>
		/// WizardForm reads this caption when the control is shown and on each countdown tick; the
		/// ampersand makes Alt+A the access key.
		/// </summary>
		public override string NextButtonText
		{
			get { return "&Analyze"; }
		}


		/// <summary>
		/// The handler is attached before the request starts so the completion cannot be missed,
		/// and it detaches itself when it runs, so each click adds one subscription that its own
		/// completion removes. The same new userState object goes to both the request and SetBusy.
		/// </summary>
		public override void BeginGetNext()
		{
			this.webService.CreateMarketConditionReportCompleted +=
				this.webService_CreateMarketConditionReportCompleted;

			object userState = new object();
			this.webService.CreateMarketConditionReportAsync(
				this.customerId, this.passwordHash, this.mcLookupMlsName,
				this.countPendingSalesAsSettled, this.marketListingsBase64,
				this.condoListingsBase64, "", this.marketAnalysisDate, userState);

			string message = string.Format("Please wait while the {0} processes your data.",
				this.settings.VendorInfo.ProductName);
			this.SetBusy(message, true, userState);
		}


		/// <summary>
		/// The handler detaches first, so a later BeginGetNext does not end up with two
		/// subscriptions. Failures are checked in order: cancellation returns silently, a transport
		/// error goes to ExceptionHandler, and a login error shows a dialog. Any exception thrown
		/// while transferring or building the next step is caught below, and the wizard stays on
		/// this control.
		/// </summary>
		private void webService_CreateMarketConditionReportCompleted(object sender, CreateMarketConditionReportCompletedEventArgs e)
		{
			try
			{
				this.webService.CreateMarketConditionReportCompleted -=
					this.webService_CreateMarketConditionReportCompleted;

				if(e.Cancelled) return;

				if(e.Error != null)
				{
					this.ExceptionHandler(e.Error);
					return;
				}

				CreateMarketConditionReportResult result = e.Result;
				LoginResult login = result.Login;

				string errorMessage = login.ErrorMessage;
				// Only null counts as success, so any message, even an empty one, stops here.
				// Re-showing this control through SetCurrentControl with no delay restores the
				// Next button from AllowsNext and NextButtonText.
				if(errorMessage != null)
				{
					GuiUtility.ShowErrorDialog(this.ParentForm, errorMessage);
					this.parentWizardForm.SetCurrentControl(this, false);
					return;
				}

				this.UpdateStatusText(login);
				this.SetBusy("Please wait while data is transferred to your appraisal report.", false, null);
				this.TransferData(result);

				CompleteWizardControl nextControl = new CompleteWizardControl(this.settings,
					this.traTool, this.parentWizardForm, this, this.webService,
					this.customerId, this.passwordHash);
				this.parentWizardForm.SetCurrentControl(nextControl, false);
			}
			catch(Exception ex)
			{
				this.ExceptionHandler(ex);
			}
		}

		// It is faster to transfer all screen data at once than to transfer screen
		// data on demand during report generation because we don't have to look up
		// image tags in the .TRA file one-by-one.
		private void TransferData(CreateMarketConditionReportResult result)
		{
			// The mutex is taken before the report type is read. The finally block releases it
			// even when a transfer throws, for example on bad Base64, so the exception can reach
			// the handler's catch.
			this.traTool.WaitMutex();
			try
			{
				// The report type selects the map file; TransferDataToMajorForm reads it again
				// while the mutex is still held.
				string reportType = this.traTool.GetReportType();

				MapFileManager mapManager = new MapFileManager(
					this.settings.TraSettings, reportType);

				this.TransferDataToMajorForm(result, mapManager);
				this.TransferDataToMarketConditions(result, mapManager);
				if(this.transferMarketAnalysisCharts)
				{
					this.TransferDataToMarketAnalysisCharts(result, mapManager);
				}
			}
			finally
			{
				this.traTool.ReleaseMutex();
			}
		}

		/// <summary>
		/// Each null level of the result ends the method without writing anything. Listings and
		/// sales are checked separately, so either one can be written without the other. The
		/// integers are formatted with the current culture's defaults.
		/// </summary>
		private void TransferDataToMajorForm(CreateMarketConditionReportResult result,
			MapFileManager mapManager)
		{
			clsUrarResultsArray urarResults = result.UrarResults;
			if(urarResults == null) return;

			clsUrarDataArray urarDatas = urarResults.Urar1004_Data;
			if(urarDatas == null) return;

			clsCountHighLowArray listings = urarDatas.listings;
			clsCountHighLowArray sales = urarDatas.sales;

			string reportType = this.traTool.GetReportType();
			if(listings != null)
			{
				string countStr = listings.count.ToString();
				string lowStr = listings.low.ToString();
				string highStr = listings.high.ToString();
				this.traTool.SetCellByMapFileId(mapManager, reportType, "QTY,~LIST_COMPS", countStr);
				this.traTool.SetCellByMapFileId(mapManager, reportType, "MEA,SB,27,DO,~MIN", lowStr);
				this.traTool.SetCellByMapFileId(mapManager, reportType, "MEA,SB,27,DO,~MAX", highStr);
			}

			if(sales != null)
			{
				string countStr = sales.count.ToString();
				string lowStr = sales.low.ToString();
				string highStr = sales.high.ToString();
				this.traTool.SetCellByMapFileId(mapManager, reportType, "QTY,~SALES_COMPS", countStr);
				this.traTool.SetCellByMapFileId(mapManager, reportType, "MEA,SB,26,DO,~MIN", lowStr);
				this.traTool.SetCellByMapFileId(mapManager, reportType, "MEA,SB,26,DO,~MAX", highStr);
			}
		}

		/// <summary>
		/// Fills the market conditions form from four independent sources, each skipped when null:
		/// market inventory, market median sales, the summary comment and condo inventory.
		/// Inventory and median sales share the _INV_ suffixes, but their map id prefixes differ,
		/// so their cells do not collide.
		/// </summary>
		private void TransferDataToMarketConditions(CreateMarketConditionReportResult result,
			MapFileManager mapManager)
		{
			clsMarketResultsArray marketResults = result.MarketResults;
			if(marketResults != null)
			{
				clsInventoryAnalysisArray inventoryAnalysis = marketResults.InventoryAnalysis;
				if(inventoryAnalysis != null)
				{
					clsAnalysisArray months1to3 = inventoryAnalysis.Months1To3;
					clsAnalysisArray months4to6 = inventoryAnalysis.Months4To6;
					clsAnalysisArray months7to12 = inventoryAnalysis.Months7To12;

					this.TransferInventoryAnalysisOrCondoData(mapManager, months1to3, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_1_3");
					this.TransferInventoryAnalysisOrCondoData(mapManager, months4to6, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_4_6");
					this.TransferInventoryAnalysisOrCondoData(mapManager, months7to12, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_7_12");
				}

				clsMedianSalesArray medianSales = marketResults.MedianSales;
				if(medianSales != null)
				{
					clsMedianSalesArrayItem med1to3 = medianSales.Months1To3;
					clsMedianSalesArrayItem med4to6 = medianSales.Months4To6;
					clsMedianSalesArrayItem med7to12 = medianSales.Months7To12;

					this.TransferMedianSaleData(mapManager, med1to3, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_1_3");
					this.TransferMedianSaleData(mapManager, med4to6, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_4_6");
					this.TransferMedianSaleData(mapManager, med7to12, AppHelper.MARKET_CONDITIONS_FORM_ID, "_INV_7_12");
				}
			}

			clsUrarResultsArray urarResults = result.UrarResults;
			if(urarResults != null)
			{
				clsExtraCommentsArray extraComments = urarResults.Extra_Comments;
				if(extraComments != null)
				{
					// The summary arrives Base64-encoded; a null or empty value writes an empty
					// string to the cell.
					string summary = this.DecodeBase64AsciiString(extraComments.summary_1004mc);
					this.traTool.SetCellByMapFileId(mapManager, AppHelper.MARKET_CONDITIONS_FORM_ID, "1004MC_SUMMARY_OF_ABOVE", summary);
				}
			}

			clsCondoResultsArray condoResults = result.CondoResults;
			if(condoResults != null)
			{
				clsInventoryAnalysisArray inventoryAnalysis = condoResults.InventoryAnalysis;
				if(inventoryAnalysis != null)
				{
					clsAnalysisArray months1to3 = inventoryAnalysis.Months1To3;
					clsAnalysisArray months4to6 = inventoryAnalysis.Months4To6;
					clsAnalysisArray months7to12 = inventoryAnalysis.Months7To12;

					this.TransferInventoryAnalysisOrCondoData(mapManager, months1to3, AppHelper.MARKET_CONDITIONS_FORM_ID, "_CONDO_1_3");
					this.TransferInventoryAnalysisOrCondoData(mapManager, months4to6, AppHelper.MARKET_CONDITIONS_FORM_ID, "_CONDO_4_6");
					this.TransferInventoryAnalysisOrCondoData(mapManager, months7to12, AppHelper.MARKET_CONDITIONS_FORM_ID, "_CONDO_7_12");
				}
			}
		}


		/// <summary>
		/// Each map id is a fixed prefix plus the period suffix. For example, the suffix
		/// "_CONDO_7_12" gives "1004MC_ABSORPTION_RATE_CONDO_7_12". A null period writes nothing,
		/// and floats use default ToString formatting.
		/// </summary>
		private void TransferInventoryAnalysisOrCondoData(MapFileManager mapManager,
			clsAnalysisArray data, string form, string mapIdSuffix)
		{
			if(data == null) return;

			string soldMapId = "1004MC_TOTAL_SALES" + mapIdSuffix;
			string absorptionMapId = "1004MC_ABSORPTION_RATE" + mapIdSuffix;
			string activeMapId = "1004MC_TOTAL_LISTINGS" + mapIdSuffix;
			string monthsMapId = "1004MC_MONTHS_OF_UNIT_SUPPLY" + mapIdSuffix;

			int sold = data.sold;
			float absorption = data.absorption_rate;
			int active = data.active;
			float monthsSupply = data.months_of_supply;

			this.traTool.SetCellByMapFileId(mapManager, form, soldMapId, sold.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, absorptionMapId, absorption.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, activeMapId, active.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, monthsMapId, monthsSupply.ToString());
		}

		private void TransferMedianSaleData(MapFileManager mapManager,
			clsMedianSalesArrayItem data, string form, string mapIdSuffix)
		{
			if(data == null) return;

			string salePricesMapId = "1004MC_MEDIAN_SALE_PRICE" + mapIdSuffix;
			string daysOnMarketMapId = "1004MC_MEDIAN_DAYS_ON_MARKET" + mapIdSuffix;
			string listPricesMapId = "1004MC_MEDIAN_LIST_PRICE" + mapIdSuffix;
			string listingDaysMapId = "1004MC_MEDIAN_LIST_DAYS_ON_MARKET" + mapIdSuffix;
			string ratiosMapId = "1004MC_MEDIAN_SALE_PRICE_PERCENT" + mapIdSuffix;

			float salePrices = data.sale_prices;
			float daysOnMarket = data.real_doms;
			int listPrices = data.list_prices;
			float listingDays = data.listing_days;
			float ratios = data.ratios;

			this.traTool.SetCellByMapFileId(mapManager, form, salePricesMapId, salePrices.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, daysOnMarketMapId, daysOnMarket.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, listPricesMapId, listPrices.ToString());
			this.traTool.SetCellByMapFileId(mapManager, form, listingDaysMapId, listingDays.ToString());
			// P0 multiplies by 100 and rounds to a whole percent with the culture's percent
			// symbol, so a ratio of 0.97 shows as 97% under en-US.
			this.traTool.SetCellByMapFileId(mapManager, form, ratiosMapId, ratios.ToString("P0"));
		}


		/// <summary>
		/// Only the first five graphs are written; extra graphs are ignored, and with fewer graphs
		/// the remaining chart cells are left as they were. Chart n uses MAC_TITLE_n and MAC_TEXT_n
		/// but MAC_IMAGEn without an underscore: for i = 0 that is MAC_TITLE_1, MAC_TEXT_1 and
		/// MAC_IMAGE1. A null title or image becomes empty, and an empty image is skipped later.
		/// </summary>
		private void TransferDataToMarketAnalysisCharts(CreateMarketConditionReportResult result,
			MapFileManager mapManager)
		{
			clsGraphArrayItem[] chartItems = result.Graphs;
			if(chartItems == null) return;

			for(int i=0; i<chartItems.Length && i<5; i++)
			{
				clsGraphArrayItem item = chartItems[i];
				string title = StringUtility.ConvertNullToEmptyString(item.title);
				string comments = this.DecodeBase64AsciiString(item.comments);
				string base64Image = StringUtility.ConvertNullToEmptyString(item.chart);

				int chartNumber = i + 1;
				string titleId = "MAC_TITLE_" + chartNumber;
				string commentsId = "MAC_TEXT_" + chartNumber;
				string imageId = "MAC_IMAGE" + chartNumber;

				this.traTool.SetCellByMapFileId(mapManager, AppHelper.MARKET_ANALYSIS_CHARTS_FORM_ID, titleId, title);
				this.traTool.SetCellByMapFileId(mapManager, AppHelper.MARKET_ANALYSIS_CHARTS_FORM_ID, commentsId, comments);

				this.TransferBase64Image(imageId, base64Image);
			}
		}


		/// <summary>
		/// Null or empty input returns an empty string without decoding. Malformed Base64 makes
		/// Convert throw a FormatException, and any byte above 127 decodes to '?' under
		/// Encoding.ASCII.
		/// </summary>
		private string DecodeBase64AsciiString(string textBase64)
		{
			if(textBase64 == null || textBase64.Length == 0) return "";

			byte[] bytes = Convert.FromBase64String(textBase64);
			return global::System.Text.Encoding.ASCII.GetString(bytes);
		}

		/// <summary>
		/// Returns the short date for text that parses as a whole number of Unix time, and an empty
		/// string otherwise, including for null.
		/// </summary>
		private string ParseUnixDateString(string unixDateString)
		{
			long unixDate;
			if(long.TryParse(unixDateString, out unixDate))
			{
				DateTime dateTime = MathUtility.ParseUnixTimeStamp(unixDate);
				return dateTime.ToShortDateString();
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Nothing happens when the image is empty or the report has no cell with this image id.
		/// Otherwise the decoded bytes go to a new uniquely named .jpg file with the prefix 1004mc_
		/// in the private directory, and that file's path is assigned to the image cell.
		/// </summary>
		private void TransferBase64Image(string imageId, string base64Image)
		{
			if(base64Image == null || base64Image.Length == 0) return;
			if(!traTool.HasImageId(imageId)) return;

			string privateDir = this.settings.TraSettings.PrivateDir;
			string filePathPrefix = string.Format("{0}\\1004mc_", privateDir);
			byte[] bytes = Convert.FromBase64String(base64Image);

			string filePath = IOUtility.CreateUniqueFilePath(filePathPrefix, "jpg");
			File.WriteAllBytes(filePath, bytes);

			this.traTool.SetImage(imageId, filePath);
		}


		public AnalyzeWizardControl(AppHelper settings, DeprecatedTraToolkit traTool, WizardForm parentWizardForm,
			WizardControlBase previousControl, Service webService,
			string customerId, string passwordHash, string mcLookupMlsName,
			DateTime marketAnalysisDate, bool countPendingSalesAsSettled, bool transferMarketAnalysisCharts,
			string marketListingsBase64, string condoListingsBase64)
			: base(settings, traTool, parentWizardForm, previousControl, webService,
			customerId, passwordHash)
		{
			// InitializeComponent must run first because it creates the labels whose placeholders
			// are formatted on the next lines.
			this.InitializeComponent();

			this.descriptionlabel.Text = string.Format(this.descriptionlabel.Text, settings.VendorInfo.ProductName);
			this.readyLabel.Text = string.Format(this.readyLabel.Text, settings.VendorInfo.ProductName);

			this.mcLookupMlsName = mcLookupMlsName;
			this.marketAnalysisDate = marketAnalysisDate;
			this.countPendingSalesAsSettled = countPendingSalesAsSettled;
			this.transferMarketAnalysisCharts = transferMarketAnalysisCharts;
			this.marketListingsBase64 = marketListingsBase64;
			this.condoListingsBase64 = condoListingsBase64;
		}

		// Must be private to prevent designer from using this constructor.
		private AnalyzeWizardControl() : base()
		{
			// Only builds the layout and leaves every read-only request field at its default.
			this.InitializeComponent();
		}
	}
}
