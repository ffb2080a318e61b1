/*
 * Lets the user pick a state and then a multiple listing service provider, and saves both choices
 * before building the options page. Choosing a state clears the provider list and asks the web
 * service for that state's directory asynchronously. The completion handler fills the list, adds
 * two fixed entries and reselects the provider saved in settings. Selecting an entry with a full
 * name enables Next. BeginGetNext saves the state and the provider text, then passes the
 * provider's MlsName to the next control as its file name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Branevik.Lib.Util;
using Branevik.Lib.Deprecated;
using Branevik.Lib.Directories;
using Branevik.Service1004mc.Util;
using WebService = Branevik.Service1004mc.WebService;

namespace Branevik.Service1004mc.Gui
{
	public class MlsWizardControl : WizardControlBase
	{
		#region Controls

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox providersListBox;
		private System.Windows.Forms.ComboBox statesDropDown;
		#endregion

		#region Event Handlers

		/// <summary>
		/// SelectionChangeCommitted fires only for user changes, not for the selection Load sets in
		/// code, so Load calls UpdateMlsProviderList itself.
		/// </summary>
		private void statesDropDown_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				UpdateMlsProviderList();
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this.ParentForm, ex);
			}
		}

		private void providersListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				MlsDirectoryItem mlsItem = this.providersListBox.SelectedItem as MlsDirectoryItem;
				// Next is enabled only for a directory entry whose full name is not empty.
				bool enableNext = mlsItem != null && mlsItem.MlsFullName.Length > 0;
				this.parentWizardForm.EnableDisableNextButton(enableNext);
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this.ParentForm, ex);
			}
		}

		void UpdateMlsProviderList()
		{
			// The list is emptied before the request, so it stays empty if the call is cancelled,
			// fails or returns a login error.
			this.providersListBox.Items.Clear();
			object selectedItem = this.statesDropDown.SelectedItem;
			if(selectedItem != null)
			{
				string state = selectedItem.ToString();
				if(state.Length > 0)
				{
					// The drop-down stays disabled and the wait cursor stays on until the
					// completed handler restores them.
					this.statesDropDown.Enabled = false;
					this.parentWizardForm.Cursor = Cursors.WaitCursor;
					// The handler is attached once per request, and the completed handler removes
					// one subscription each time it runs.
					webService.GetMlsDirectoryListingCompleted += new WebService.GetMlsDirectoryListingCompletedEventHandler(webService_GetMlsDirectoryListingCompleted);
					webService.CancelAsync(null);
					webService.GetMlsDirectoryListingAsync(this.customerId, this.passwordHash, state);
				}
			}
		}
		#endregion

		#region Web Service Event Handlers
		private void webService_GetMlsDirectoryListingCompleted(object sender, WebService.GetMlsDirectoryListingCompletedEventArgs e)
		{
			try
			{
				this.statesDropDown.Enabled = true;
				this.parentWizardForm.Cursor = Cursors.Default;
				webService.GetMlsDirectoryListingCompleted -= new WebService.GetMlsDirectoryListingCompletedEventHandler(webService_GetMlsDirectoryListingCompleted);
				
				// A cancelled call leaves the list as it was cleared. Call errors and login errors
				// from the service are shown in dialogs instead of filling the list.
				if(!e.Cancelled)
				{
					if(e.Error != null)
					{
						AppHelper.HandleException(this.ParentForm, e.Error);
					}
					else
					{
						WebService.GetMlsDirectoryListingResult result = e.Result;
						WebService.LoginResult login = result.Login;
						if(login.ErrorMessage != null)
						{
							GuiUtility.ShowErrorDialog(this.ParentForm, login.ErrorMessage);
						}
						else
						{
							WebService.clsMlsDirectoryArrayItem[] mlsDirectory = result.MlsDirectory;
							if(mlsDirectory != null)
							{
								// Each service entry is wrapped in an MlsDirectoryItem, keeping
								// the service's order, and all are added in one AddRange call.
								MlsDirectoryItem[] mlsItems = new MlsDirectoryItem[mlsDirectory.Length];
								for(int i = 0; i < mlsDirectory.Length; i++)
								{
									WebService.clsMlsDirectoryArrayItem directoryItem = mlsDirectory[i];
									MlsDirectoryItem mlsItem = new MlsDirectoryItem(directoryItem);
									mlsItems[i] = mlsItem;
								}
								this.providersListBox.Items.AddRange(mlsItems);
							}
							
							// After a successful login these two entries are appended after the
							// service's entries, even when the directory is null, so the list
							// always ends with them.
							MlsDirectoryItem emptyMlsItem = new MlsDirectoryItem("", "", "", "");
							this.providersListBox.Items.Add(emptyMlsItem);
							
							MlsDirectoryItem verificationMlsItem = new MlsDirectoryItem("", "Calculation Verification File", "verify", "");
							this.providersListBox.Items.Add(verificationMlsItem);
							
							// Compares the saved Mls value with each item's display text, which is
							// the same text BeginGetNext stores. This reselects last time's
							// provider, and setting SelectedItem raises SelectedIndexChanged,
							// which enables Next.
							string mls = this.settings.Mls;
							foreach(object item in this.providersListBox.Items)
							{
								string itemStr = item.ToString();
								if(mls.Equals(itemStr))
								{
									this.providersListBox.SelectedItem = item;
									break;
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this.ParentForm, ex);
			}
		}
		#endregion

		#region Windows Generated Code

		private void MlsWizardControl_Load(object sender, System.EventArgs e)
		{
			try
			{
				string state = this.settings.State;
				// A saved state is selected only if it appears in the list. Otherwise nothing is
				// selected and UpdateMlsProviderList sends no request.
				if(this.statesDropDown.Items.Contains(state))
				{
					this.statesDropDown.SelectedItem = state;
				}
				UpdateMlsProviderList();
			}
			catch(Exception ex)
			{
				AppHelper.HandleException(this.ParentForm, ex);
			}
        }
		
        public MlsWizardControl(AppHelper settings, DeprecatedTraToolkit traTool, WizardForm parentWizardForm, WizardControlBase previousControl, WebService.Service webService, string customerId, string passwordHash, string[] mlsStates)
			: base(settings, traTool, parentWizardForm, previousControl, webService, customerId, passwordHash)
		{
			InitializeComponent();
			// Load runs after construction, so the states are in the list by the time Load tries
			// to restore the saved state.
			this.statesDropDown.Items.AddRange(mlsStates);
		}

		private MlsWizardControl()
		{
			InitializeComponent();
		}
		#endregion

		#region Predefined Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.providersListBox = new System.Windows.Forms.ListBox();
            this.statesDropDown = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Panel headingPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label descriptionLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label titleLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label stateLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label providerLabel = new System.Windows.Forms.Label();
            headingPanel.SuspendLayout();
            this.SuspendLayout();
            
            headingPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(descriptionLabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 0);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 0;
            
            descriptionLabel.AutoSize = true;
            descriptionLabel.Location = new System.Drawing.Point(20, 34);
            descriptionLabel.Name = "descriptionlabel";
            descriptionLabel.Size = new System.Drawing.Size(264, 13);
            descriptionLabel.TabIndex = 1;
            descriptionLabel.Text = "Select your multiple listing service provider from the list.";
            
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(190, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Multiple Listing Service Provider";
            
            stateLabel.AutoSize = true;
            stateLabel.Location = new System.Drawing.Point(50, 86);
            stateLabel.Name = "stateLabel";
            stateLabel.Size = new System.Drawing.Size(35, 13);
            stateLabel.TabIndex = 1;
            stateLabel.Text = "State:";
            
            providerLabel.AutoSize = true;
            providerLabel.Location = new System.Drawing.Point(36, 125);
            providerLabel.Name = "providerLabel";
            providerLabel.Size = new System.Drawing.Size(49, 13);
            providerLabel.TabIndex = 2;
            providerLabel.Text = "Provider:";
            
            this.providersListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.providersListBox.FormattingEnabled = true;
            this.providersListBox.Location = new System.Drawing.Point(91, 125);
            this.providersListBox.Name = "providersListBox";
            this.providersListBox.Size = new System.Drawing.Size(365, 251);
            this.providersListBox.TabIndex = 4;
            this.providersListBox.SelectedIndexChanged += new System.EventHandler(this.providersListBox_SelectedIndexChanged);
            
            this.statesDropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.statesDropDown.FormattingEnabled = true;
            this.statesDropDown.Location = new System.Drawing.Point(91, 86);
            this.statesDropDown.Name = "statesDropDown";
            this.statesDropDown.Size = new System.Drawing.Size(193, 21);
            this.statesDropDown.TabIndex = 3;
            this.statesDropDown.SelectionChangeCommitted += new System.EventHandler(this.statesDropDown_SelectionChangeCommitted);
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.statesDropDown);
            this.Controls.Add(this.providersListBox);
            this.Controls.Add(providerLabel);
            this.Controls.Add(stateLabel);
            this.Controls.Add(headingPanel);
            this.Name = "MlsWizardControl";
            this.Load += new System.EventHandler(this.MlsWizardControl_Load);
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion
		
		public override void BeginGetNext()
		{
			MlsDirectoryItem mlsItem = this.providersListBox.SelectedItem as MlsDirectoryItem;
			// Stays on this page and shows a message while nothing is selected or the selected
			// entry has an empty MlsName.
			if(mlsItem == null || mlsItem.MlsName.Length == 0)
			{
				GuiUtility.ShowInfoDialog(this.ParentForm, "An MLS provider must be selected from the list before proceeding.");
				return;
			}
			string state = statesDropDown.SelectedItem.ToString();
			string mlsName = providersListBox.SelectedItem.ToString();
			
			// The state and the provider's display text are saved before the next page is built,
			// so Load can restore them next time.
			this.settings.State = state;
			this.settings.Mls = mlsName;
			string mlsFileName = mlsItem.MlsName;
			
			OptionsWizardControl nextControl = new OptionsWizardControl(settings, traTool, parentWizardForm, this, webService, customerId, passwordHash, mlsFileName);
			parentWizardForm.SetCurrentControl(nextControl, false);
		}
	}
}
