namespace Branevik.TraMap.Gui
{
	partial class ParentWizardForm
	{
		private System.ComponentModel.IContainer components = null;

		private GradientLabel titleLabel;
		private System.Windows.Forms.Label instructionsLabel;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.Panel stepPanel;
		private System.Windows.Forms.Panel secondaryPanel;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button previousButton;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.Button saveImageButton;
		private System.Windows.Forms.Button newMapLookupButton;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusLabel;
		private System.Windows.Forms.ToolStripStatusLabel progressDescriptionLabel;
		private System.Windows.Forms.ToolStripProgressBar progressBar;
		private System.Windows.Forms.ToolStripStatusLabel mapsRemainingLabel;
		private System.Windows.Forms.ToolStripStatusLabel expirationLabel;
		private System.Windows.Forms.SaveFileDialog saveImageDialog;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new GradientLabel();
			this.instructionsLabel = new System.Windows.Forms.Label();
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.stepPanel = new System.Windows.Forms.Panel();
			this.secondaryPanel = new System.Windows.Forms.Panel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.previousButton = new System.Windows.Forms.Button();
			this.nextButton = new System.Windows.Forms.Button();
			this.saveImageButton = new System.Windows.Forms.Button();
			this.newMapLookupButton = new System.Windows.Forms.Button();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressDescriptionLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.mapsRemainingLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.expirationLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
			this.titleLabel.Size = new System.Drawing.Size(884, 30);
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// instructionsLabel
			// 
			this.instructionsLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.instructionsLabel.Name = "instructionsLabel";
			this.instructionsLabel.Padding = new System.Windows.Forms.Padding(8, 4, 8, 4);
			this.instructionsLabel.Size = new System.Drawing.Size(884, 48);
			// 
			// splitContainer
			// 
			this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.stepPanel);
			this.splitContainer.Panel2.Controls.Add(this.secondaryPanel);
			this.splitContainer.Size = new System.Drawing.Size(884, 480);
			this.splitContainer.SplitterDistance = 360;
			// 
			// stepPanel
			// 
			this.stepPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.stepPanel.Name = "stepPanel";
			// 
			// secondaryPanel
			// 
			this.secondaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.secondaryPanel.Name = "secondaryPanel";
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.newMapLookupButton);
			this.buttonPanel.Controls.Add(this.saveImageButton);
			this.buttonPanel.Controls.Add(this.previousButton);
			this.buttonPanel.Controls.Add(this.nextButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(884, 36);
			// 
			// newMapLookupButton
			// 
			this.newMapLookupButton.Location = new System.Drawing.Point(8, 6);
			this.newMapLookupButton.Name = "newMapLookupButton";
			this.newMapLookupButton.Size = new System.Drawing.Size(110, 24);
			this.newMapLookupButton.Text = "New &Map Lookup";
			this.newMapLookupButton.Click += new System.EventHandler(this.newMapLookupButton_Click);
			// 
			// saveImageButton
			// 
			this.saveImageButton.Location = new System.Drawing.Point(124, 6);
			this.saveImageButton.Name = "saveImageButton";
			this.saveImageButton.Size = new System.Drawing.Size(90, 24);
			this.saveImageButton.Text = "&Save Image";
			this.saveImageButton.Click += new System.EventHandler(this.saveImageButton_Click);
			// 
			// previousButton
			// 
			this.previousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.previousButton.Location = new System.Drawing.Point(710, 6);
			this.previousButton.Name = "previousButton";
			this.previousButton.Size = new System.Drawing.Size(80, 24);
			this.previousButton.Text = "< &Previous";
			this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
			// 
			// nextButton
			// 
			this.nextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.nextButton.Location = new System.Drawing.Point(796, 6);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new System.Drawing.Size(80, 24);
			this.nextButton.Text = "&Next >";
			this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.statusLabel,
				this.progressDescriptionLabel,
				this.progressBar,
				this.mapsRemainingLabel,
				this.expirationLabel});
			this.statusStrip.Name = "statusStrip";
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Spring = true;
			this.statusLabel.Text = "Ready.";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressDescriptionLabel
			// 
			this.progressDescriptionLabel.Name = "progressDescriptionLabel";
			this.progressDescriptionLabel.Visible = false;
			// 
			// progressBar
			// 
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(100, 16);
			this.progressBar.Visible = false;
			// 
			// mapsRemainingLabel
			// 
			this.mapsRemainingLabel.Name = "mapsRemainingLabel";
			this.mapsRemainingLabel.Visible = false;
			// 
			// expirationLabel
			// 
			this.expirationLabel.Name = "expirationLabel";
			this.expirationLabel.Visible = false;
			// 
			// saveImageDialog
			// 
			this.saveImageDialog.DefaultExt = "jpg";
			this.saveImageDialog.Filter = "JPEG image (*.jpg)|*.jpg;*.jpeg;*.jpe;*.jfif|Bitmap image (*.bmp)|*.bmp|PNG image (*.png)|*.png|TIFF image (*.tif)|*.tif;*.tiff|GIF image (*.gif)|*.gif";
			this.saveImageDialog.Title = "Save Image";
			// 
			// ParentWizardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 616);
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.instructionsLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.statusStrip);
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "ParentWizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.ParentWizardForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParentWizardForm_FormClosing);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			this.splitContainer.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
