/*
 * A wizard page that collects a required market listings file and an optional condominium listings
 * file, reads each whole file asynchronously and Base64-encodes it. The reads are chained:
 * BeginGetNext starts the market read, its callback either finishes straight away or starts the
 * condo read, and the condo callback finishes. A StreamAndBufferContainer carries the stream,
 * buffer and any earlier result from one step to the next. Work on the control goes through
 * InvokeIfNotDisposed, and the last step builds an AnalyzeWizardControl from both strings and
 * shows it.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Branevik.Lib.Deprecated;
using Branevik.Service1004mc.Util;

namespace Branevik.Service1004mc.Gui
{
    public class UploadWizardControl : WizardControlBase
    {
        #region Constructors

        /// <summary>
        /// Stores the analysis options, which this page never reads but hands unchanged to
        /// AnalyzeWizardControl. It also seeds each dialog's starting folder from settings;
        /// InitAnalyzeWizardControl writes those folders back after a successful read.
        /// </summary>
        public UploadWizardControl(AppHelper settings, DeprecatedTraToolkit traTool, WizardForm parentWizardForm,
            WizardControlBase previousControl, WebService.Service webService, string customerId, string passwordHash,
            string mcLookupMlsName, DateTime marketAnalysisDate, bool countPendingSalesAsSettled,
            bool transferMarketAnalysisCharts)
            : base(settings, traTool, parentWizardForm, previousControl, webService, customerId, passwordHash)
        {
            InitializeComponent();
            this.mcLookupMlsName = mcLookupMlsName;
            this.marketAnalysisDate = marketAnalysisDate;
            this.countPendingSalesAsSettled = countPendingSalesAsSettled;
            this.transferMarketAnalysisCharts = transferMarketAnalysisCharts;

            marketFileDialog.InitialDirectory = this.settings.MarketFileDirectory;
            condoFileDialog.InitialDirectory = this.settings.CondoFileDirectory;
        }

        /// <summary>
        /// Builds only the controls, so the analysis options keep their default values.
        /// </summary>
        private UploadWizardControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.marketFileTextBox = new System.Windows.Forms.TextBox();
            this.condoFileTextBox = new System.Windows.Forms.TextBox();
            this.marketFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.condoFileDialog = new System.Windows.Forms.OpenFileDialog();
            System.Windows.Forms.Panel headingPanel;
            System.Windows.Forms.Label descriptionlabel;
            System.Windows.Forms.Label titleLabel;
            System.Windows.Forms.GroupBox marketGroupBox;
            System.Windows.Forms.Button marketBrowseButton;
            System.Windows.Forms.GroupBox condoGroupBox;
            System.Windows.Forms.Button condoBrowseButton;
            //
            // headingPanel
            //
            headingPanel = new System.Windows.Forms.Panel();
            //
            // descriptionlabel
            //
            descriptionlabel = new System.Windows.Forms.Label();
            //
            // titleLabel
            //
            titleLabel = new System.Windows.Forms.Label();
            //
            // marketGroupBox
            //
            marketGroupBox = new System.Windows.Forms.GroupBox();
            marketBrowseButton = new System.Windows.Forms.Button();
            //
            // condoGroupBox
            //
            condoGroupBox = new System.Windows.Forms.GroupBox();
            condoBrowseButton = new System.Windows.Forms.Button();
            headingPanel.SuspendLayout();
            marketGroupBox.SuspendLayout();
            condoGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // headingPanel
            //
            headingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(descriptionlabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 0);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 2;
            //
            // descriptionlabel
            //
            descriptionlabel.AutoSize = true;
            descriptionlabel.Location = new System.Drawing.Point(20, 34);
            descriptionlabel.Name = "descriptionlabel";
            descriptionlabel.Size = new System.Drawing.Size(323, 13);
            descriptionlabel.TabIndex = 1;
            descriptionlabel.Text = "Upload the files provided by your multiple listing service for analysis.";
            //
            // titleLabel
            //
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(78, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Upload Data";
            //
            // marketGroupBox
            //
            marketGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            marketGroupBox.Controls.Add(this.marketFileTextBox);
            marketGroupBox.Controls.Add(marketBrowseButton);
            marketGroupBox.Location = new System.Drawing.Point(23, 125);
            marketGroupBox.Name = "marketGroupBox";
            marketGroupBox.Size = new System.Drawing.Size(431, 55);
            marketGroupBox.TabIndex = 3;
            marketGroupBox.TabStop = false;
            marketGroupBox.Text = "Market Listings File (required)";
            //
            // marketFileTextBox
            //
            this.marketFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); ;
            this.marketFileTextBox.Location = new System.Drawing.Point(13, 21);
            this.marketFileTextBox.Name = "marketFileTextBox";
            this.marketFileTextBox.ReadOnly = true;
            this.marketFileTextBox.Size = new System.Drawing.Size(317, 20);
            this.marketFileTextBox.TabIndex = 0;
            //
            // marketBrowseButton
            //
            marketBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            marketBrowseButton.Location = new System.Drawing.Point(340, 19);
            marketBrowseButton.Name = "marketBrowseButton";
            marketBrowseButton.Size = new System.Drawing.Size(75, 23);
            marketBrowseButton.TabIndex = 1;
            marketBrowseButton.Text = "B&rowse";
            marketBrowseButton.UseVisualStyleBackColor = true;
            marketBrowseButton.Click += new System.EventHandler(marketBrowseButton_Click);
            //
            // condoGroupBox
            //
            condoGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            condoGroupBox.Controls.Add(this.condoFileTextBox);
            condoGroupBox.Controls.Add(condoBrowseButton);
            condoGroupBox.Location = new System.Drawing.Point(23, 198);
            condoGroupBox.Name = "condoGroupBox";
            condoGroupBox.Size = new System.Drawing.Size(431, 55);
            condoGroupBox.TabIndex = 4;
            condoGroupBox.TabStop = false;
            condoGroupBox.Text = "Condominium Listings File (optional)";
            //
            // condoFileTextBox
            //
            this.condoFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.condoFileTextBox.Location = new System.Drawing.Point(13, 21);
            this.condoFileTextBox.Name = "condoFileTextBox";
            this.condoFileTextBox.ReadOnly = true;
            this.condoFileTextBox.Size = new System.Drawing.Size(317, 20);
            this.condoFileTextBox.TabIndex = 2;
            //
            // condoBrowseButton
            //
            condoBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            condoBrowseButton.Location = new System.Drawing.Point(340, 19);
            condoBrowseButton.Name = "condoBrowseButton";
            condoBrowseButton.Size = new System.Drawing.Size(75, 23);
            condoBrowseButton.TabIndex = 3;
            condoBrowseButton.Text = "Br&owse";
            condoBrowseButton.UseVisualStyleBackColor = true;
            condoBrowseButton.Click += new System.EventHandler(condoBrowseButton_Click);
            //
            // marketFileDialog
            //
            this.marketFileDialog.DefaultExt = "csv";
            this.marketFileDialog.Filter = "Supported files (*.csv, *.txt)|*.csv;*.txt|All files (*.*)|*.*";
            this.marketFileDialog.Title = "Open Market Listings File";
            //
            // condoFileDialog
            //
            this.condoFileDialog.DefaultExt = "csv";
            this.condoFileDialog.Filter = "Supported files (*.csv, *.txt)|*.csv;*.txt|All files (*.*)|*.*";
            this.condoFileDialog.Title = "Open Condominium Listings File";
            //
            // UploadWizardControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(condoGroupBox);
            this.Controls.Add(marketGroupBox);
            this.Controls.Add(headingPanel);
            this.Name = "UploadWizardControl";
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            marketGroupBox.ResumeLayout(false);
            marketGroupBox.PerformLayout();
            condoGroupBox.ResumeLayout(false);
            condoGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Trimming makes a whitespace-only path count as empty in the Length checks.
        /// </summary>
        private string MarketListingsFile
        {
            get
            {
                return this.marketFileTextBox.Text.Trim();
            }
        }

        private string CondoListingsFile
        {
            get
            {
                return this.condoFileTextBox.Text.Trim();
            }
        }

        /// <summary>
        /// Returns without leaving the page when no market file is chosen. Otherwise it starts a
        /// read of the whole file and shows the busy message; the callbacks carry on from there.
        /// </summary>
        public override void BeginGetNext()
        {
            string marketFileName = this.MarketListingsFile;
            if (marketFileName.Length == 0)
            {
                Branevik.Lib.Util.GuiUtility.ShowInfoDialog(this.ParentForm,
                    "A market listing file must be selected before proceeding.");
                return;
            }

            // Read the market listing file.
            AsyncCallback marketCallback = new AsyncCallback(MarketListingFileReadCallback);
            Stream marketFileStream = File.OpenRead(marketFileName);
            int marketFileSize = (int)marketFileStream.Length;
            byte[] marketBuffer = new byte[marketFileSize];
            // The extra-data slot is null because no earlier result exists yet. Compare the condo
            // read, which carries the market string in that slot.
            object stateObj = new StreamAndBufferContainer<object>(marketFileStream, marketBuffer, null);

            // Asks for the full file length in one read into a buffer of exactly that size.
            marketFileStream.BeginRead(marketBuffer, 0, marketFileSize, marketCallback, stateObj);
            this.SetBusy("Please wait while the market listings file is read.", false, null);
        }

        /// <summary>
        /// Called when the market read ends. This callback may run off the UI thread, so every call
        /// that touches the control goes through InvokeIfNotDisposed.
        /// </summary>
        private void MarketListingFileReadCallback(IAsyncResult result)
        {
            try
            {
                StreamAndBufferContainer<object> state = (StreamAndBufferContainer<object>)result.AsyncState;
                // The using block closes the market stream after EndRead, even when EndRead or the
                // code after it throws.
                using (Stream stream = state.ContainedStream)
                {
                    stream.EndRead(result);
                    byte[] buffer = state.Buffer;
                    string marketListingsFileBase64 = System.Convert.ToBase64String(buffer);

                    string condoFileName = this.CondoListingsFile;
                    // With no condo file, an empty string stands for the condo data and the page
                    // moves on at once.
                    if (condoFileName.Length == 0)
                    {
                        this.InvokeIfNotDisposed(delegate()
                        {
                            InitAnalyzeWizardControl(marketListingsFileBase64, "");
                        });
                    }
                    else
                    {
                        // Only the busy message is switched here; the condo read itself continues
                        // on this callback's thread.
                        this.InvokeIfNotDisposed(delegate()
                        {
                            try
                            {
                                this.SetBusy("Please wait while the condominium listings file is read.", false, null);
                            }
                            catch (Exception e)
                            {
                                ExceptionHandler(e);
                            }
                        });

                        // Read the condo listing file.
                        AsyncCallback condoCallback = new AsyncCallback(CondoListingFileReadCallback);
                        Stream condoFileStream = File.OpenRead(condoFileName);
                        int condoFileSize = (int)condoFileStream.Length;
                        byte[] condoBuffer = new byte[condoFileSize];
                        // The market Base64 string rides along as AdditionalData, so the condo
                        // callback can pass both strings on together.
                        object stateObj = new StreamAndBufferContainer<string>(condoFileStream, condoBuffer,
                            marketListingsFileBase64);

                        condoFileStream.BeginRead(condoBuffer, 0, condoFileSize, condoCallback, stateObj);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure in this chain is reported on the UI thread. This includes opening
                // the condo file, because it is opened inside this try block.
                this.InvokeIfNotDisposed(delegate()
                {
                    ExceptionHandler(e);
                });
            }
        }

        /// <summary>
        /// Final step of the chain: it encodes the condo buffer and pairs it with the market string
        /// carried in the state.
        /// </summary>
        private void CondoListingFileReadCallback(IAsyncResult result)
        {
            try
            {
                StreamAndBufferContainer<string> state = (StreamAndBufferContainer<string>)result.AsyncState;
                using (Stream stream = state.ContainedStream)
                {
                    stream.EndRead(result);
                    string marketListingsFileBase64 = state.AdditionalData;
                    byte[] buffer = state.Buffer;
                    string condoListingsFileBase64 = System.Convert.ToBase64String(buffer);

                    this.InvokeIfNotDisposed(delegate()
                    {
                        InitAnalyzeWizardControl(marketListingsFileBase64, condoListingsFileBase64);
                    });
                }
            }
            catch (Exception e)
            {
                this.InvokeIfNotDisposed(delegate()
                {
                    ExceptionHandler(e);
                });
            }
        }

        /// <summary>
        /// Runs on the UI thread. It saves the chosen files' folders to settings, then swaps in the
        /// analysis page.
        /// </summary>
        private void InitAnalyzeWizardControl(string marketListingsFileBase64, string condoListingsFileBase64)
        {
            try
            {
                // Uses the dialog's FileName, not the text box. An unused dialog has an empty or
                // missing name, which fails File.Exists, so that folder setting is left as it was.
                string marketFileName = this.marketFileDialog.FileName;
                if (File.Exists(marketFileName))
                {
                    FileInfo marketFile = new FileInfo(marketFileName);
                    string marketFileDirectory = marketFile.DirectoryName;
                    this.settings.MarketFileDirectory = marketFileDirectory;
                }

                string condoFileName = this.condoFileDialog.FileName;
                if (File.Exists(condoFileName))
                {
                    FileInfo condoFile = new FileInfo(condoFileName);
                    string condoFileDirectory = condoFile.DirectoryName;
                    this.settings.CondoFileDirectory = condoFileDirectory;
                }

                // Passes this page as the previous control, together with both encoded files and
                // every stored option.
                AnalyzeWizardControl analyzeWizardControl = new AnalyzeWizardControl(this.settings, this.traTool,
                    this.parentWizardForm, this, this.webService, this.customerId, this.passwordHash,
                    this.mcLookupMlsName, this.marketAnalysisDate, this.countPendingSalesAsSettled,
                    this.transferMarketAnalysisCharts, marketListingsFileBase64, condoListingsFileBase64);
                this.parentWizardForm.SetCurrentControl(analyzeWizardControl, false);
            }
            catch (Exception e)
            {
                ExceptionHandler(e);
            }
        }

        private void marketBrowseButton_Click(object sender, EventArgs e)
        {
            this.csvBrowseHelper(this.marketFileDialog, this.marketFileTextBox);
        }

        private void condoBrowseButton_Click(object sender, EventArgs e)
        {
            this.csvBrowseHelper(this.condoFileDialog, this.condoFileTextBox);
        }

	/// <summary>
	/// Shared by both Browse buttons. Only an OK result changes the text box, so cancelling keeps
	/// the earlier choice. The text box is read-only, which makes this the only way it gets a path.
	/// </summary>
	private void csvBrowseHelper(System.Windows.Forms.OpenFileDialog openDialog, System.Windows.Forms.TextBox fileTextBox)
	{
	    try
	    {
                DialogResult result = openDialog.ShowDialog(this.ParentForm);
                if (result == DialogResult.OK)
                {
                    fileTextBox.Text = openDialog.FileName;
                }
            }
            catch (Exception e)
            {
                // Dialog errors are reported here and leave the text box unchanged.
                AppHelper.HandleException(this.ParentForm, e);
            }
	}

        #endregion

        #region Fields

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog marketFileDialog;
        private System.Windows.Forms.OpenFileDialog condoFileDialog;
        private System.Windows.Forms.TextBox marketFileTextBox;
        private System.Windows.Forms.TextBox condoFileTextBox;

        /// <summary>
        /// These values are set once in the public constructor and passed through to the next page.
        /// </summary>
        private readonly string mcLookupMlsName;
        private readonly DateTime marketAnalysisDate;
        private readonly bool countPendingSalesAsSettled;
        private readonly bool transferMarketAnalysisCharts;

        #endregion
    }
}
