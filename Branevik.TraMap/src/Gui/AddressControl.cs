/*
 * Collects an address, or a longitude and latitude, and checks it. On Next it geocodes the input
 * on a worker thread while a busy indicator runs. A single match goes straight on to the flood
 * data and map request. Several matches fill the list, and the step waits until the user picks one
 * and presses Next again; that press uses the stored result instead of searching anew. Any change
 * to the inputs clears the stored matches. A failure at any stage shows a message and returns
 * null, so the wizard stays on this step.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using Branevik.Lib.Net;
using Branevik.Lib.WindowsUI.Control;
using Branevik.TraMap.RiskMeterProxyClient;

namespace Branevik.TraMap.Gui
{
	/// <summary>
	/// Second step: the subject's address, or coordinates given by hand. Next geocodes it, lets the
	/// user pick among several matches, asks the service for the flood data and the map, and goes
	/// on to the Label Image step.
	/// </summary>
	public class AddressControl : AbstractWizardElement
	{
		private TextBox streetTextBox;
		private TextBox cityTextBox;
		private TextBox stateTextBox;
		private TextBox zipTextBox;
		private TextBox plus4TextBox;
		private CheckBox coordsCheckBox;
		private TextBox longitudeTextBox;
		private TextBox latitudeTextBox;
		private ListBox candidatesListBox;

		/// <summary>
		/// The matches of the last search, while the user picks one.
		/// </summary>
		private GeoCodeResult candidates;

		#region Component Designer generated code

		/// <summary>
		/// AddRow adds each captioned box and its label to Controls, so only the plus-4 box, the
		/// check box and the list are added here.
		/// </summary>
		private void InitializeComponent()
		{
			this.streetTextBox = new TextBox();
			this.cityTextBox = new TextBox();
			this.stateTextBox = new TextBox();
			this.zipTextBox = new TextBox();
			this.plus4TextBox = new TextBox();
			this.coordsCheckBox = new CheckBox();
			this.longitudeTextBox = new TextBox();
			this.latitudeTextBox = new TextBox();
			this.candidatesListBox = new ListBox();
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).BeginInit();
			this.SuspendLayout();
			AddRow("Street", this.streetTextBox, 16, 200, 60);
			AddRow("City", this.cityTextBox, 44, 200, 40);
			AddRow("State", this.stateTextBox, 72, 40, 2);
			AddRow("Zip", this.zipTextBox, 100, 60, 5);
			this.plus4TextBox.Location = new System.Drawing.Point(144, 100);
			this.plus4TextBox.MaxLength = 4;
			this.plus4TextBox.Name = "plus4TextBox";
			this.plus4TextBox.Size = new System.Drawing.Size(40, 20);
			// 
			// coordsCheckBox
			// 
			this.coordsCheckBox.Location = new System.Drawing.Point(8, 130);
			this.coordsCheckBox.Name = "coordsCheckBox";
			this.coordsCheckBox.Size = new System.Drawing.Size(260, 24);
			this.coordsCheckBox.Text = "Use &coordinates instead of the address";
			this.coordsCheckBox.CheckedChanged += new EventHandler(this.coordsCheckBox_CheckedChanged);
			AddRow("Longitude", this.longitudeTextBox, 160, 100, 20);
			AddRow("Latitude", this.latitudeTextBox, 188, 100, 20);
			this.longitudeTextBox.Enabled = false;
			this.latitudeTextBox.Enabled = false;
			// 
			// candidatesListBox
			// 
			this.candidatesListBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.candidatesListBox.Location = new System.Drawing.Point(8, 220);
			this.candidatesListBox.Name = "candidatesListBox";
			this.candidatesListBox.Size = new System.Drawing.Size(294, 95);
			this.candidatesListBox.Visible = false;
			// 
			// AddressControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.plus4TextBox);
			this.Controls.Add(this.coordsCheckBox);
			this.Controls.Add(this.candidatesListBox);
			this.Name = "AddressControl";
			this.Size = new System.Drawing.Size(310, 330);
			((System.ComponentModel.ISupportInitialize)(this.errorShower)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Places the caption label at x 8 and the box at x 78 on the same top. The box's name
		/// comes from the caption: "Street" gives "streetTextBox".
		/// </summary>
		private void AddRow(string caption, TextBox box, int top, int width, int maxLength)
		{
			Label label = new Label();
			label.Location = new System.Drawing.Point(8, top);
			label.Size = new System.Drawing.Size(64, 16);
			label.Text = caption;
			label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			box.Location = new System.Drawing.Point(78, top);
			box.MaxLength = maxLength;
			box.Name = char.ToLowerInvariant(caption[0]) + caption.Substring(1) + "TextBox";
			box.Size = new System.Drawing.Size(width, 20);
			// a new search is needed once the address changes
			box.TextChanged += (sender, e) => ClearCandidates();
			this.Controls.Add(label);
			this.Controls.Add(box);
		}

		#endregion

		public override bool SupportsNewMapLookup
		{
			get { return false; }
		}

		public override void InitFocus()
		{
			owner.ActiveControl = coordsCheckBox.Checked ? longitudeTextBox : streetTextBox;
		}

		private void coordsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			bool coords = coordsCheckBox.Checked;
			// Only one input mode is enabled at a time. Switching modes drops the matches, because
			// they came from the other kind of input.
			longitudeTextBox.Enabled = latitudeTextBox.Enabled = coords;
			streetTextBox.Enabled = cityTextBox.Enabled = stateTextBox.Enabled = zipTextBox.Enabled = plus4TextBox.Enabled = !coords;
			ClearCandidates();
		}

		private void ClearCandidates()
		{
			candidates = null;
			candidatesListBox.Items.Clear();
			candidatesListBox.Visible = false;
		}

		/// <summary>
		/// Flags each empty field, and coordinates that are no numbers or out of range.
		/// </summary>
		private bool CheckInput(out double longitude, out double latitude)
		{
			bool inputSuccessful = true;
			errorShower.Clear();
			// In address mode both coordinates stay 0 and are passed on to the geocode input as 0.
			longitude = latitude = 0;
			if (coordsCheckBox.Checked)
			{
				// &= rather than && so both fields are checked and both can show their error at
				// once.
				inputSuccessful &= CheckCoordinate(longitudeTextBox, 180, "Please enter a longitude from -180 to 180.", out longitude);
				inputSuccessful &= CheckCoordinate(latitudeTextBox, 90, "Please enter a latitude from -90 to 90.", out latitude);
				return inputSuccessful;
			}
			// The plus-4 box is not in this list, so it may stay empty.
			foreach (TextBox box in new[] { streetTextBox, cityTextBox, stateTextBox, zipTextBox })
			{
				if (box.Text.Trim().Length == 0)
				{
					errorShower.SetIconPadding(box, 5);
					errorShower.SetError(box, "Please fill in this part of the address.");
					inputSuccessful = false;
				}
			}
			return inputSuccessful;
		}

		private bool CheckCoordinate(TextBox box, double limit, string message, out double value)
		{
			// Invariant culture, so "12.5" parses the same on every locale. The limit is
			// inclusive: 180 passes and 180.1 fails.
			if (double.TryParse(box.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && Math.Abs(value) <= limit)
			{
				return true;
			}
			errorShower.SetIconPadding(box, 5);
			errorShower.SetError(box, message);
			return false;
		}

		/// <summary>
		/// Built fresh on each Next from the form's current settings and the host's proxy.
		/// </summary>
		private RiskMeterProxyClientConfig CreateConfig()
		{
			TraMapConfig settings = owner.TraMapSettings;
			return new RiskMeterProxyClientConfig(settings.UserId, settings.Password, settings.ServiceUrl,
				settings.TimeOut, owner.TraSettings.Proxy);
		}

		/// <summary>
		/// Returns the Label Image step once a candidate was found and its map fetched; otherwise
		/// null, so the wizard stays here.
		/// </summary>
		public override AbstractWizardElement GetNext()
		{
			// Cleared first so that a failed attempt does not leave a step from an earlier
			// success.
			NextControl = null;
			double longitude, latitude;
			if (!CheckInput(out longitude, out latitude))
			{
				return null;
			}
			RiskMeterProxyClientConfig config = CreateConfig();
			RiskMeterCandidate candidate = null;
			// A stored result with a selection means the user is choosing among earlier matches.
			// Any input change clears both, so the stored matches always belong to the current
			// fields.
			if (candidates != null && candidatesListBox.SelectedIndex >= 0)
			{
				candidate = candidates.GetCandidate(candidatesListBox.SelectedIndex);
			}
			else
			{
				candidate = FindCandidate(config, longitude, latitude);
			}
			if (candidate != null)
			{
				NextControl = CreateEditImageControl(config, candidate);
			}
			return NextControl;
		}

		/// <summary>
		/// The only match, or null: after a failed search, or when the user has to pick one of
		/// several, which the list then offers.
		/// </summary>
		private RiskMeterCandidate FindCandidate(RiskMeterProxyClientConfig config, double longitude, double latitude)
		{
			owner.StatusBarText = "Locating address.  Please wait.";
			GeoCodeInput input = new GeoCodeInput(config, streetTextBox.Text.Trim(), cityTextBox.Text.Trim(),
				stateTextBox.Text.Trim(), zipTextBox.Text.Trim(), plus4TextBox.Text.Trim(),
				coordsCheckBox.Checked, longitude, latitude, owner.ExpirationDate, owner.MapsRemainingCount);
			GeoCodeResultWrapper wrapper;
			// The busy indicator lasts only for the wait. The results are checked after it is
			// hidden.
			using (BusyControl busyIndicator = new BusyControl(owner.ProgressControl, owner.ProgressDescriptionControl))
			{
				BusyControlThreadedRetriever<GeoCodeResultWrapper> retriever = new BusyControlThreadedRetriever<GeoCodeResultWrapper>(
					owner, busyIndicator, new ArglessGenericMethod<GeoCodeResultWrapper>(input.GeoCode));
				retriever.Exec();
				// A false result from the helper, for a cancelled or failed search, ends the
				// search here.
				if (!CheckThreadedRetrieverHelper(retriever, "Address search cancelled.", "Error locating address."))
				{
					return null;
				}
				wrapper = retriever.Result;
			}
			// The login is checked before the geocode result, and a failed check ends the search.
			if (!CheckLoginResultHelper(wrapper.Login, true))
			{
				return null;
			}
			GeoCodeResult result = wrapper.GeoResult;
			if (result.HasErrors())
			{
				DisplayServerError(result.CdErrors);
				return null;
			}
			if (!result.HasCandidates)
			{
				InfoErrorHelper("No match was found for this address.  Please check the address and try again.", "Address not found.");
				return null;
			}
			// One match needs no choice and goes on at once.
			if (result.CandidateCount == 1)
			{
				return result.GetCandidate(0);
			}
			// Several matches: the result is kept for the next GetNext, and the first entry is
			// selected so that Next works without a click.
			candidates = result;
			for (int i = 0; i < result.CandidateCount; i++)
			{
				candidatesListBox.Items.Add(result.GetCandidate(i).SimpleToString());
			}
			candidatesListBox.Visible = true;
			candidatesListBox.SelectedIndex = 0;
			owner.ActiveControl = candidatesListBox;
			owner.StatusBarText = "Several matches were found.  Choose one and click Next.";
			return null;
		}

		private AbstractWizardElement CreateEditImageControl(RiskMeterProxyClientConfig config, RiskMeterCandidate candidate)
		{
			owner.StatusBarText = "Retrieving the flood map.  Please wait.";
			MapDimConfig dims = owner.MapSettings;
			RiskMeterMapWrapper wrapper;
			using (BusyControl busyIndicator = new BusyControl(owner.ProgressControl, owner.ProgressDescriptionControl))
			{
				// Both network steps, the flood data request and the map download, run on the
				// worker thread. The map is fetched only for a result without errors.
				ArglessGenericMethod<RiskMeterMapWrapper> method = delegate
				{
					RiskMeterResultWrapper resultWrapper = candidate.AskRiskMeter(config, dims.MapWidth, dims.MapHeight, dims.Zoom);
					RiskMeterResult rmResult = resultWrapper.RmResult;
					RiskMeterMap rmMap = null;
					if (rmResult != null && !rmResult.HasErrors())
					{
						rmMap = rmResult.CreateRiskMeterMap(config, new UrlDownloader());
					}
					return new RiskMeterMapWrapper(resultWrapper.Login, rmResult, rmMap);
				};
				BusyControlThreadedRetriever<RiskMeterMapWrapper> retriever =
					new BusyControlThreadedRetriever<RiskMeterMapWrapper>(owner, busyIndicator, method);
				retriever.Exec();
				if (!CheckThreadedRetrieverHelper(retriever, "Flood map retrieval cancelled.", "Error retrieving the flood map."))
				{
					return null;
				}
				wrapper = retriever.Result;
			}
			if (!CheckLoginResultHelper(wrapper.Login, true))
			{
				return null;
			}
			if (wrapper.RmResult.HasErrors())
			{
				DisplayServerError(wrapper.RmResult.CdErrors);
				return null;
			}
			// Line two drops empty separators. City "Oslo" with an empty state and zip gives
			// "Oslo,  ", which is trimmed to "Oslo".
			string line1 = candidate.Street;
			string line2 = string.Format("{0}, {1} {2}", candidate.City, candidate.State, candidate.Zip).Trim(' ', ',');
			EditImageControl next = new EditImageControl(this, owner, candidate, wrapper.RmResult, wrapper.RmMap, line1, line2);
			owner.StatusBarText = "Ready.";
			return next;
		}

		// Parameterless constructor used for Form designer mode only.
		private AddressControl() : base(null, null)
		{
			InitializeComponent();
		}

		public AddressControl(AbstractWizardElement previous, ParentWizardForm owner)
			: base(previous, owner)
		{
			// The controls must exist before the base wizard uses Title and Description.
			InitializeComponent();
			Title = "Address";
			Description = "Enter the subject's address, or its coordinates, and then click Next to retrieve its flood data and flood map.";
		}
	}
}
