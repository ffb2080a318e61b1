using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;
using Branevik.Service1004mc.Util;
using Branevik.Service1004mc.WebService;

namespace Branevik.Service1004mc.Gui
{
    /// <summary>
    /// Defines the UI page that the user interact with to select MLS options in a wizard 
    /// framework.
    /// </summary>
    public class OptionsWizardControl : WizardControlBase
    {
		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">
		/// true if managed resources should be disposed; otherwise, false.
		/// </param>
        protected override void Dispose( bool disposing )
        {
            // components is null unless the designer added components that need disposing.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker analysisDatePicker;
        private System.Windows.Forms.RadioButton settledRadioButton;
        private System.Windows.Forms.CheckBox chartsCheckBox;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.settledRadioButton = new System.Windows.Forms.RadioButton();
            this.chartsCheckBox = new System.Windows.Forms.CheckBox();
            this.analysisDatePicker = new System.Windows.Forms.DateTimePicker();
            Panel headingPanel = new Panel();
            Label descriptionlabel = new Label();
            Label titleLabel = new Label();
            Label analysisDateLabel = new Label();
            GroupBox pendingSalesGroupBox = new GroupBox();
            RadioButton unsettledRadioButton = new RadioButton();
            GroupBox addendumsGroupBox = new GroupBox();
            headingPanel.SuspendLayout();
            pendingSalesGroupBox.SuspendLayout();
            addendumsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // headingPanel
            // 
            headingPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
                | AnchorStyles.Right)));
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(descriptionlabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 1);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 1;
            // 
            // descriptionlabel
            // 
            descriptionlabel.AutoSize = true;
            descriptionlabel.Location = new System.Drawing.Point(20, 34);
            descriptionlabel.Name = "descriptionlabel";
            descriptionlabel.Size = new System.Drawing.Size(229, 13);
            descriptionlabel.TabIndex = 1;
            descriptionlabel.Text = "Configure the market analysis reporting options.";
            // 
            // titleLabel
            // 
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(92, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Report Options";
            // 
            // analysisDateLabel
            // 
            analysisDateLabel.AutoSize = true;
            analysisDateLabel.Location = new System.Drawing.Point(108, 102);
            analysisDateLabel.Name = "analysisDateLabel";
            analysisDateLabel.Size = new System.Drawing.Size(99, 13);
            analysisDateLabel.TabIndex = 3;
            analysisDateLabel.Text = "Listing search date:";
            // 
            // pendingSalesGroupBox
            // 
            pendingSalesGroupBox.Controls.Add(unsettledRadioButton);
            pendingSalesGroupBox.Controls.Add(this.settledRadioButton);
            pendingSalesGroupBox.Location = new System.Drawing.Point(93, 136);
            pendingSalesGroupBox.Name = "pendingSalesGroupBox";
            pendingSalesGroupBox.Size = new System.Drawing.Size(289, 87);
            pendingSalesGroupBox.TabIndex = 4;
            pendingSalesGroupBox.TabStop = false;
            pendingSalesGroupBox.Text = "Pending Sales";
            // 
            // unsettledRadioButton
            // 
            unsettledRadioButton.AutoSize = true;
            unsettledRadioButton.Checked = true;
            unsettledRadioButton.Location = new System.Drawing.Point(18, 52);
            unsettledRadioButton.Name = "unsettledRadioButton";
            unsettledRadioButton.Size = new System.Drawing.Size(206, 17);
            unsettledRadioButton.TabIndex = 6;
            unsettledRadioButton.TabStop = true;
            unsettledRadioButton.Text = "Do not count pending sales as settled.";
            unsettledRadioButton.UseVisualStyleBackColor = true;
            // 
            // settledRadioButton
            // 
            this.settledRadioButton.AutoSize = true;
            this.settledRadioButton.Location = new System.Drawing.Point(18, 29);
            this.settledRadioButton.Name = "settledRadioButton";
            this.settledRadioButton.Size = new System.Drawing.Size(172, 17);
            this.settledRadioButton.TabIndex = 5;
            this.settledRadioButton.TabStop = true;
            this.settledRadioButton.Text = "Count pending sales as settled.";
            this.settledRadioButton.UseVisualStyleBackColor = true;
            // 
            // addendumsGroupBox
            // 
            addendumsGroupBox.Controls.Add(this.chartsCheckBox);
            addendumsGroupBox.Location = new System.Drawing.Point(93, 245);
            addendumsGroupBox.Name = "addendumsGroupBox";
            addendumsGroupBox.Size = new System.Drawing.Size(289, 87);
            addendumsGroupBox.TabIndex = 7;
            addendumsGroupBox.TabStop = false;
            addendumsGroupBox.Text = "Addendums";
            // 
            // chartsCheckBox
            // 
            this.chartsCheckBox.AutoSize = true;
            this.chartsCheckBox.Checked = true;
            this.chartsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chartsCheckBox.Location = new System.Drawing.Point(18, 29);
            this.chartsCheckBox.Name = "chartsCheckBox";
            this.chartsCheckBox.Size = new System.Drawing.Size(133, 17);
            this.chartsCheckBox.TabIndex = 8;
            this.chartsCheckBox.Text = "&Market Analysis Charts";
            this.chartsCheckBox.UseVisualStyleBackColor = true;
            // 
            // analysisDatePicker
            // 
            this.analysisDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.analysisDatePicker.Location = new System.Drawing.Point(240, 98);
            this.analysisDatePicker.Name = "analysisDatePicker";
            this.analysisDatePicker.Size = new System.Drawing.Size(98, 20);
            this.analysisDatePicker.TabIndex = 3;
            // 
            // OptionsWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(addendumsGroupBox);
            this.Controls.Add(pendingSalesGroupBox);
            this.Controls.Add(analysisDateLabel);
            this.Controls.Add(this.analysisDatePicker);
            this.Controls.Add(headingPanel);
            this.Name = "OptionsWizardControl";
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            pendingSalesGroupBox.ResumeLayout(false);
            pendingSalesGroupBox.PerformLayout();
            addendumsGroupBox.ResumeLayout(false);
            addendumsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Gets the specified date to use for market analysis.
        /// </summary>
        private DateTime MarketAnalysisDate
        {
            get
            {
                // .Date drops the time of day, so the search date is always midnight of the picked
                // day.
                return this.analysisDatePicker.Value.Date;
            }
        }

        /// <summary>
        /// Gets the value that determines whether to count pending sales as settled sales.
        /// </summary>
        private bool CountPendingSalesAsSettled
        {
            get
            {
                // Only the settled button is read. The unsettled button in the same group box is
                // its complement.
                return this.settledRadioButton.Checked;
            }
        }

        /// <summary>
        /// Gets whether the market analysis charts addendum should be transferred.
        /// </summary>
        private bool TransferMarketAnalysisCharts
        {
            get
            {
                return this.chartsCheckBox.Checked;
            }
        }

        /// <summary>
        /// Begins a busy process upon navigating to the next page.
        /// </summary>
        public override void BeginGetNext()
        {
            // Save the choices before leaving so the next visit to this page starts with them.
            // They stay saved even if later steps fail.
            settings.ListingSearchDate = this.MarketAnalysisDate;
            settings.CountPendingSales = this.CountPendingSalesAsSettled;
            settings.TransferToMarketAnalysisCharts = this.TransferMarketAnalysisCharts;

            // The same values are also passed directly, so the upload page does not need to read
            // them back from settings.
            WizardControlBase uploadControl = new UploadWizardControl(
                this.settings
                , this.traTool
                , this.parentWizardForm
                , this
                , this.webService
                , this.customerId
                , this.passwordHash
                , this.mcLookupMlsName
                , this.MarketAnalysisDate
                , this.CountPendingSalesAsSettled
                , this.TransferMarketAnalysisCharts
                );

            // This page is passed as the previous control, so Back returns here with the choices
            // still in the controls.
            this.parentWizardForm.SetCurrentControl( uploadControl, false );        
        }

        /// <summary>
        /// Construct the <c>OptionsWizardControl</c> class.
        /// </summary>
        /// <param name="settings">
        /// The settings class that stores the user settings.
        /// </param>
        /// <param name="traTool">
        /// Contains TRA functionality.
        /// </param>
        /// <param name="parentWizardForm">
        /// The wizard that contains this control.
        /// </param>
        /// <param name="previousControl">
        /// The page that was previous to this one in the iteration.
        /// </param>
        /// <param name="webService">
        /// The web service object.
        /// </param>
        /// <param name="customerId">
        /// The customer id used for authentication.
        /// </param>
        /// <param name="passwordHash">
        /// The password hash used for authentication.
        /// </param>
        /// <param name="mcLookupMlsName">
        /// The name of the MC lookup MLS provider.
        /// </param>
        public OptionsWizardControl( AppHelper settings
            , DeprecatedTraToolkit traTool
            , WizardForm parentWizardForm
            , WizardControlBase previousControl
            , Service webService
            , string customerId
            , string passwordHash
            , string mcLookupMlsName
            )  : base( settings
                , traTool
                , parentWizardForm
                , previousControl
                , webService
                , customerId
                , passwordHash
                )
        {
            this.InitializeComponent();
            // This name is kept only to be handed to the upload page.
            this.mcLookupMlsName = mcLookupMlsName;

            // Restore after InitializeComponent, which would otherwise reset these values.
            // DateTimePicker throws ArgumentOutOfRangeException for dates outside its MinDate and
            // MaxDate.
            this.analysisDatePicker.Value = settings.ListingSearchDate;
            // Setting this to false leaves the settled button unchecked. The unsettled button,
            // checked by the designer, then stays selected, so one option is always chosen.
            this.settledRadioButton.Checked = settings.CountPendingSales;
            this.chartsCheckBox.Checked = settings.TransferToMarketAnalysisCharts;
        }

        /// <summary>
        /// The private construct of the class.  This should never be called.
        /// </summary>
        private OptionsWizardControl()
            : base()
        {
            // Required for Windows.Forms Class Composition Designer support
            this.InitializeComponent();
        }

        /// <summary>
        /// The name of the MC lookup MLS provider.
        /// The <c>Dictionary</c> reference from the web service 
        /// is returned in a <c>Hashtable</c>.
        /// As a result, we cannot guarantee which MLS service will 
        /// be returned as the data source in the <c>Dictionary</c>.
        /// To work around the issue, we will store the corresponding name when
        /// the user sets up their options and pass it on to the next screen.
        /// </summary>
        private readonly string mcLookupMlsName;
      
    }
}
