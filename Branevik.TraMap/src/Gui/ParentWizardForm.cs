using System;
using System.Drawing;
using System.Windows.Forms;

using Branevik.Lib.Tra;

namespace Branevik.TraMap.Gui
{
	/// <summary>
	/// The wizard's frame: the step's title and instructions, the step beside its secondary
	/// control, the buttons the step allows, and the status strip. It starts on the Login step.
	/// </summary>
	public partial class ParentWizardForm : Form
	{
		private readonly TraMapConfig traMapSettings;
		private readonly TraConfig traSettings;
		private readonly MapDimConfig mapSettings;
		private readonly FloodCellIdConfig floodCellIds;
		private readonly AppVariables appSettings;
		private readonly string activeReport;

		private AbstractWizardElement current;
		private int mapsRemainingCount = -1;
		private DateTime expirationDate = DateTime.MaxValue;

		public TraMapConfig TraMapSettings
		{
			get { return traMapSettings; }
		}

		public TraConfig TraSettings
		{
			get { return traSettings; }
		}

		public MapDimConfig MapSettings
		{
			get { return mapSettings; }
		}

		public FloodCellIdConfig FloodCellIds
		{
			get { return floodCellIds; }
		}

		public AppVariables AppSettings
		{
			get { return appSettings; }
		}

		/// <summary>
		/// The host's report the data is posted into; null when there is none to post into.
		/// </summary>
		public string ActiveReport
		{
			get { return activeReport; }
		}

		public AbstractWizardElement CurrentWizardControl
		{
			get { return current; }
		}

		/// <summary>
		/// The Address step New Map Lookup returns to; null before a login.
		/// </summary>
		public AbstractWizardElement LastAddressControl;

		/// <summary>
		/// The labels of all open images, against TraMapConfig.MaxLabels.
		/// </summary>
		public int LabelCount;

		public string Instructions
		{
			get { return instructionsLabel.Text; }
			set { instructionsLabel.Text = value; }
		}

		public string StatusBarText
		{
			get { return statusLabel.Text; }
			set { statusLabel.Text = value; }
		}

		/// <summary>
		/// -1 hides the count.
		/// </summary>
		public int MapsRemainingCount
		{
			get { return mapsRemainingCount; }
			set
			{
				mapsRemainingCount = value;
				UpdateAccountStatus();
			}
		}

		/// <summary>
		/// DateTime.MaxValue hides the date.
		/// </summary>
		public DateTime ExpirationDate
		{
			get { return expirationDate; }
			set
			{
				expirationDate = value;
				UpdateAccountStatus();
			}
		}

		public ToolStripProgressBar ProgressControl
		{
			get { return progressBar; }
		}

		public ToolStripStatusLabel ProgressDescriptionControl
		{
			get { return progressDescriptionLabel; }
		}

		public SaveFileDialog SaveImageDialog
		{
			get { return saveImageDialog; }
		}

		public ParentWizardForm(TraMapConfig traMapSettings, TraConfig traSettings, MapDimConfig mapSettings,
			FloodCellIdConfig floodCellIds, AppVariables appSettings, string traReportName, bool traVersionOK)
		{
			InitializeComponent();
			this.traMapSettings = traMapSettings;
			this.traSettings = traSettings;
			this.mapSettings = mapSettings;
			this.floodCellIds = floodCellIds;
			this.appSettings = appSettings;
			// An older host cannot take the data, so nothing is posted.
			this.activeReport = traVersionOK ? traReportName : null;
			Text = appSettings.VendorInfo.ProductName;
			Size = traMapSettings.WindowSize;
			if(!traVersionOK)
			{
				StatusBarText = string.Format("Posting needs TRA version {0} or later; maps can still be looked up and saved.",
					appSettings.MinTraVersion);
			}
		}

		private void ParentWizardForm_Load(object sender, EventArgs e)
		{
			try
			{
				ShowStep(new LoginControl(null, this));
			}
			catch(Exception ex)
			{
				Helper.HandleException(this, ex);
				Close();
			}
		}

		/// <summary>
		/// Shows a step with its secondary control, and sets the buttons from what it allows.
		/// </summary>
		private void ShowStep(AbstractWizardElement step)
		{
			current = step;
			stepPanel.Controls.Clear();
			step.Dock = DockStyle.Fill;
			stepPanel.Controls.Add(step);
			secondaryPanel.Controls.Clear();
			if(step.HasSecondaryControl)
			{
				step.SecondaryControl.Dock = DockStyle.Fill;
				secondaryPanel.Controls.Add(step.SecondaryControl);
			}
			titleLabel.Text = step.Title;
			Instructions = step.Description;
			UpdateButtons();
			UpdateAccountStatus();
			step.InitFocus();
		}

		private void UpdateButtons()
		{
			previousButton.Enabled = current.AllowsPrevious && current.HasPrevious;
			nextButton.Enabled = current.AllowsNext;
			saveImageButton.Visible = current.SupportsSaveImage;
			newMapLookupButton.Visible = current.SupportsNewMapLookup && LastAddressControl != null;
			AcceptButton = current.HasAlternativeAcceptButton ? current.AlternativeAcceptButton : nextButton;
		}

		private void UpdateAccountStatus()
		{
			bool showCount = mapsRemainingCount >= 0 && (current == null || current.SupportsMapsRemaining);
			mapsRemainingLabel.Visible = showCount;
			mapsRemainingLabel.Text = string.Format("Maps remaining: {0}", mapsRemainingCount);
			expirationLabel.Visible = expirationDate != DateTime.MaxValue;
			expirationLabel.Text = string.Format("Expires: {0}", expirationDate.ToShortDateString());
		}

		/// <summary>
		/// Runs a step's move with the buttons off, so that no second move starts while the
		/// first one waits for the service, and shows the step it returns.
		/// </summary>
		private void GoTo(Func<AbstractWizardElement> move)
		{
			buttonPanel.Enabled = false;
			try
			{
				AbstractWizardElement step = move();
				if(step != null)
				{
					ShowStep(step);
				}
			}
			catch(Exception ex)
			{
				Helper.HandleException(this, ex);
			}
			finally
			{
				buttonPanel.Enabled = true;
				if(!IsDisposed) UpdateButtons();
			}
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			GoTo(() => current.GetNext());
		}

		private void previousButton_Click(object sender, EventArgs e)
		{
			GoTo(() => current.GetPrevious());
		}

		private void newMapLookupButton_Click(object sender, EventArgs e)
		{
			GoTo(() => LastAddressControl);
		}

		private void saveImageButton_Click(object sender, EventArgs e)
		{
			GoTo(() =>
			{
				current.SaveImage();
				return null;
			});
		}

		/// <summary>
		/// Asks first when the step has an exit prompt; keeps the window's size in the settings.
		/// </summary>
		private void ParentWizardForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(current != null && current.ShowPromptWhenExiting)
			{
				DialogResult answer = MessageBox.Show(this, current.ExitPrompt, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(answer != DialogResult.Yes)
				{
					e.Cancel = true;
					return;
				}
			}
			if(WindowState == FormWindowState.Normal)
			{
				traMapSettings.WindowSize = Size;
			}
			traMapSettings.WriteData();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(current != null)
				{
					// the first step disposes the steps after it
					current.HighestParent.Dispose();
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
