/*
 * Drives the wizard's address step through MapWizard on the one UI thread that Ui.Run provides,
 * and checks what the map service's answers become: one match, two matches, typed coordinates and
 * refused lookups. The later tests build the result classes straight from proxy objects. They
 * check candidate order, census tract and panel date formatting, and how a valid but limited login
 * drops a result. Texts of message boxes shown by the code under test are read from Ui.Messages,
 * which Ui.Run clears before each body.
 */
using System;
using System.Windows.Forms;
using Branevik.TraMap.Gui;
using Branevik.TraMap.RiskMeterProxyClient;
using Branevik.TraMap.WebService;
using Branevik.Tests.Support;
using Xunit;

namespace Branevik.Tests
{
	public class TraMapAddressTests
	{
		[Fact]
		public void AnAddressWithOneMatchLeadsToTheLabelImageStepWithItsMap()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToAddress();
					Assert.Equal("Address", Ui.Get<GradientLabel>(w.Form, "titleLabel").Text);
					// A first Next with the city left empty stays on the address step. It marks
					// the city box through the control's error provider rather than showing a
					// message box.
					w.Address("1200 harbor street", "", "", "62701");
					w.Next();
					Assert.IsType<AddressControl>(w.Current);
					Assert.Equal("Please fill in this part of the address.",
						Ui.Get<ErrorProvider>(w.Current, "errorShower").GetError(w.Field<TextBox>("cityTextBox")));

					// With all four parts filled in, the single match goes straight to the label
					// image step with no message. The street comes back capitalised as the service
					// returns it, with category S5.
					w.Address("1200 harbor street", "Springfield", "IL", "62701");
					w.Next();
					EditImageControl edit = Assert.IsType<EditImageControl>(w.Current);
					Assert.Empty(Ui.Messages);
					RiskMeterCandidate candidate = Ui.Get<RiskMeterCandidate>(edit, "candidate");
					Assert.Equal("1200 Harbor Street", candidate.Street);
					Assert.Equal(RiskMeterCandidate.GeoCodeCategories.S5, candidate.GeoCodeCategory);
					Assert.Equal("AE", Ui.Get<RiskMeterResult>(edit, "rmResult").FloodTest.Zone);
					ImageEditor editor = Ui.Get<ImageEditor>(edit, "editor");
					Assert.Equal(new System.Drawing.Size(480, 360), editor.Image.Size);
					Assert.Same(editor, edit.SecondaryControl);
					// One lookup takes the remaining count from the 50 seen right after login down
					// to 49, and the status bar label is shown with that count.
					Assert.Equal(49, w.Form.MapsRemainingCount);
					Assert.True(Ui.Get<ToolStripStatusLabel>(w.Form, "mapsRemainingLabel").Visible);
					Assert.Equal("Maps remaining: 49", Ui.Get<ToolStripStatusLabel>(w.Form, "mapsRemainingLabel").Text);
				}
			});
		}

		[Fact]
		public void AnAddressWithTwoMatchesOffersBoth()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToAddress();
					w.Address("100 Oak", "Springfield", "IL", "62702");
					w.Next();
					Assert.IsType<AddressControl>(w.Current);
					// Two matches keep the wizard on the address step and list both as one-line
					// addresses. Next then goes on with the entry selected in the list, whose own
					// result has a different zone.
					ListBox candidates = w.Field<ListBox>("candidatesListBox");
					Assert.True(candidates.Visible);
					Assert.Equal(2, candidates.Items.Count);
					Assert.Contains("100 Oak Avenue Springfield, IL 62702", candidates.Items.Cast());
					Assert.Contains("100 Oak Street Springfield, IL 62702", candidates.Items.Cast());
					candidates.SelectedItem = "100 Oak Street Springfield, IL 62702";
					w.Next();
					EditImageControl edit = Assert.IsType<EditImageControl>(w.Current);
					Assert.Equal("100 Oak Street", Ui.Get<RiskMeterCandidate>(edit, "candidate").Street);
					Assert.Equal("X", Ui.Get<RiskMeterResult>(edit, "rmResult").FloodTest.Zone);
				}
			});
		}

		[Fact]
		public void CoordinatesGivenByHandSkipTheSearch()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToAddress();
					// Ticking the coordinates box lets Next use the typed longitude and latitude
					// with no address search. The candidate's geocode is then SP, and the map's X
					// point equals the typed longitude.
					w.Field<CheckBox>("coordsCheckBox").Checked = true;
					w.Field<TextBox>("longitudeTextBox").Text = "-89.59";
					w.Field<TextBox>("latitudeTextBox").Text = "40.69";
					w.Next();
					EditImageControl edit = Assert.IsType<EditImageControl>(w.Current);
					Assert.Equal("SP", Ui.Get<RiskMeterCandidate>(edit, "candidate").GeoCode);
					RiskMeterResult result = Ui.Get<RiskMeterResult>(edit, "rmResult");
					Assert.Equal("PEORIA CITY OF", result.FloodTest.CommunityName);
					Assert.Equal(-89.59, result.MapProxy.LocPtX);
				}
			});
		}

		[Fact]
		public void UnknownAddressNoMapsLeftAndExpiredAccountStayOnTheAddressStep()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard("noneleft"))
				{
					w.ToAddress();
					w.Address("1200 Harbor Street", "Springfield", "IL", "62701");
					w.Next();
					Assert.StartsWith("Your account has no map lookups remaining.", Ui.Messages[0]);
					Assert.Equal("No map lookups remaining.", w.Status);

					// The account is switched through the config between lookups with no new
					// login. Each refusal appends the next entry to Ui.Messages in order, and the
					// wizard stays on the address step throughout.
					w.Config.UserId = "appraiser";
					w.Address("9 Nowhere Lane", "Nowhere", "ZZ", "00000");
					w.Next();
					Assert.StartsWith("No match was found for this address.", Ui.Messages[1]);

					w.Config.UserId = "expired";
					w.Address("1200 Harbor Street", "Springfield", "IL", "62701");
					w.Next();
					Assert.StartsWith("Your account has expired as of", Ui.Messages[2]);
					Assert.IsType<AddressControl>(w.Current);
				}
			});
		}

		[Fact]
		public void NewMapLookupReturnsToTheAddressStep()
		{
			Ui.Run(() =>
			{
				using(MapWizard w = new MapWizard())
				{
					w.ToLabelImage();
					AbstractWizardElement address = w.Form.LastAddressControl;
					Assert.True(w.Button("newMapLookup").Visible);
					// The button returns to the same control instance kept as LastAddressControl,
					// so the street typed earlier is still in its box.
					w.Button("newMapLookup").PerformClick();
					Assert.Same(address, w.Current);
					Assert.Equal("1200 Harbor Street", w.Field<TextBox>("streetTextBox").Text);
				}
			});
		}

		/// <summary>
		/// Builds a bare candidate proxy with a fixed census block id, so candidates differ only in
		/// street and geocode.
		/// </summary>
		private static RiskMeterCandidateProxy Candidate(string street, string geoCode)
		{
			RiskMeterCandidateProxy c = new RiskMeterCandidateProxy();
			c.Street = street;
			c.GeoCode = geoCode;
			c.CensusBlockId = "171670001001001";
			return c;
		}

		[Fact]
		public void CandidatesSortBestCategoryFirst()
		{
			GeoCodeResultProxy proxy = new GeoCodeResultProxy();
			// The expected order puts S codes before Z codes, with the higher number first within
			// each. The lower-case s5a sorts as an S code.
			proxy.Candidates = new[] { Candidate("zip", "Z1"), Candidate("street", "s5a"), Candidate("near", "S3"), Candidate("zip4", "Z6") };
			GeoCodeResult result = new GeoCodeResult(proxy);
			Assert.Equal(new[] { "street", "near", "zip4", "zip" }, result.Candidates.ConvertAll(c => c.Street));
			// The formatted census block id comes out as 1001, while the unformatted one keeps all
			// fifteen digits.
			Assert.Equal("1001", result.GetCandidate(0).CensusBlockId);
			Assert.Equal("171670001001001", result.GetCandidate(0).UnformattedCensusBlockId);

			// Any text in CdErrors leaves the result with no candidates, although the proxy still
			// holds four.
			proxy.CdErrors = "Service unavailable";
			Assert.False(new GeoCodeResult(proxy).HasCandidates);
		}

		[Fact]
		public void FloodTestFormatsTractAndPanelDateOrSaysUnknown()
		{
			RiskMeterFloodTestProxy proxy = new RiskMeterFloodTestProxy();
			// The expected values fit reading the last six digits as a four-digit tract and a
			// two-digit suffix, with leading zeros dropped. So 000212 gives 2.12, 020000 gives 200
			// with no suffix, 000005 gives .05, and all zeros give an empty string.
			proxy.CensusTract = "17167000212";
			// An eight-digit panel date is rewritten as month/day/year, while the dashed form
			// below is kept as given. The zone is empty with no error, and becomes unknown once
			// CdErrors is set.
			proxy.PanelDate = "20020415";
			RiskMeterFloodTest test = new RiskMeterFloodTest(proxy);
			Assert.Equal("2.12", test.CensusTract);
			Assert.Equal("04/15/2002", test.PanelDate);
			Assert.Equal("", test.Zone);

			proxy.CensusTract = "08093020000";
			proxy.PanelDate = "2002-04-15";
			test = new RiskMeterFloodTest(proxy);
			Assert.Equal("200", test.CensusTract);
			Assert.Equal("2002-04-15", test.PanelDate);

			proxy.CensusTract = "17167000005";
			Assert.Equal(".05", new RiskMeterFloodTest(proxy).CensusTract);
			proxy.CensusTract = "17167000000";
			Assert.Equal("", new RiskMeterFloodTest(proxy).CensusTract);

			proxy.CdErrors = "No flood data";
			Assert.Equal("unknown", new RiskMeterFloodTest(proxy).Zone);
		}

		[Fact]
		public void WrappersDropTheResultWhenTheLoginFails()
		{
			// The login is valid but its other fields keep their defaults, and that is enough for
			// the geocode wrapper to drop its result.
			LoginResultProxy noMaps = new LoginResultProxy();
			noMaps.LoginIsValid = true;
			GeoCodeResultProxyWrapper geo = new GeoCodeResultProxyWrapper();
			geo.Login = noMaps;
			geo.GeoResult = new GeoCodeResultProxy();
			Assert.Null(new GeoCodeResultWrapper(geo).GeoResult);

			RiskMeterResultProxyWrapper risk = new RiskMeterResultProxyWrapper();
			risk.Login = noMaps;
			risk.RmResult = new RiskMeterResultProxy();
			Assert.Null(new RiskMeterResultWrapper(risk, false).RmResult);
			// For the risk meter wrapper the second argument decides: false drops the result, and
			// true keeps it unless the login is marked expired.
			Assert.NotNull(new RiskMeterResultWrapper(risk, true).RmResult);
			noMaps.Expired = true;
			Assert.Null(new RiskMeterResultWrapper(risk, true).RmResult);
		}
	}
}
