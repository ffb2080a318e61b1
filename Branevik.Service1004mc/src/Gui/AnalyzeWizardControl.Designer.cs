using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Branevik.Service1004mc.Gui
{
	partial class AnalyzeWizardControl
	{
		private global::System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (this.components != null))
				this.components.Dispose();

			base.Dispose(disposing);
		}

		#region Designer support method - do not edit contents

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.descriptionlabel = new System.Windows.Forms.Label();
            this.readyLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel headingPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label titleLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Label analyzeLabel = new System.Windows.Forms.Label();
            headingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headingPanel
            // 
            headingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            headingPanel.BackColor = System.Drawing.Color.White;
            headingPanel.Controls.Add(this.descriptionlabel);
            headingPanel.Controls.Add(titleLabel);
            headingPanel.Location = new System.Drawing.Point(0, 0);
            headingPanel.Name = "headingPanel";
            headingPanel.Size = new System.Drawing.Size(477, 62);
            headingPanel.TabIndex = 3;
            // 
            // descriptionlabel
            // 
            this.descriptionlabel.AutoSize = true;
            this.descriptionlabel.Location = new System.Drawing.Point(20, 34);
            this.descriptionlabel.Name = "descriptionlabel";
            this.descriptionlabel.Size = new System.Drawing.Size(234, 13);
            this.descriptionlabel.TabIndex = 1;
            this.descriptionlabel.Text = "The {0} is ready to upload your data for analysis.";
            // 
            // titleLabel
            // 
            titleLabel.AutoSize = true;
            titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            titleLabel.Location = new System.Drawing.Point(3, 10);
            titleLabel.Name = "titleLabel";
            titleLabel.Size = new System.Drawing.Size(110, 13);
            titleLabel.TabIndex = 0;
            titleLabel.Text = "Ready To Analyze";
            // 
            // analyzeLabel
            // 
            analyzeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            analyzeLabel.Location = new System.Drawing.Point(43, 141);
            analyzeLabel.Name = "analyzeLabel";
            analyzeLabel.Size = new System.Drawing.Size(389, 45);
            analyzeLabel.TabIndex = 5;
            analyzeLabel.Text = "Click \'Analyze\' to perform the analysis and automatically fill your forms with th" +
    "e results.";
            // 
            // readyLabel
            // 
            this.readyLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.readyLabel.Location = new System.Drawing.Point(43, 96);
            this.readyLabel.Name = "readyLabel";
            this.readyLabel.Size = new System.Drawing.Size(389, 45);
            this.readyLabel.TabIndex = 4;
            this.readyLabel.Text = "We have all of the necessary information to upload your data to the {0}.";
            // 
            // AnalyzeWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(analyzeLabel);
            this.Controls.Add(this.readyLabel);
            this.Controls.Add(headingPanel);
            this.Name = "AnalyzeWizardControl";
            headingPanel.ResumeLayout(false);
            headingPanel.PerformLayout();
            this.ResumeLayout(false);

		}

        #endregion
	}
}
