/*
 * Lets the user add, select, drag, rotate and delete text labels on a map image, then passes the
 * labelled image to the next wizard step. The constructors wrap the image in an ImageEditor,
 * render the four button thumbnails, hook the picture box mouse events and drop one details label
 * at the image centre. Add-button clicks go through CheckLabelCount and PlaceNewLabel, which raise
 * LabelCount; its setter pushes the same change into the owner's total, which is shared across
 * open images. Selections reported by the editor reach PositionableSelected, which swaps the
 * per-label editor shown in editLabelPanel and the description text. The modified flag decides
 * whether GetNext rebuilds the next step.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Branevik.TraMap.Labels;
using Branevik.Lib.Tra.TraOleNet;
using Branevik.Lib.Util;

using Branevik.TraMap.RiskMeterProxyClient;
using Label=Branevik.TraMap.Labels.AbstractLabel;

namespace Branevik.TraMap.Gui
{
    public class EditImageControl: AbstractWizardElement 
    {
        /// <summary>
        /// The same ImageEditor is installed as SecondaryControl. All placement, selection, hit
        /// testing and repainting goes through it.
        /// </summary>
        private readonly ImageEditor editor;
        /// <summary>
        /// Passed, together with the next field, to every details label built by
        /// CreateDetailsLabel.
        /// </summary>
        private readonly string defaultAddressLine1;
        private readonly string defaultAddressLine2;

        /// <summary>
        /// Counts the labels this control has added and not deleted. Write it only through
        /// LabelCount so the owner's total stays in step.
        /// </summary>
        private int numLabels;

        public override bool AllowsNext
        {
            get
            {
                // The same test also decides whether the general description mentions the Next
                // button.
                return owner.ActiveReport != null;
            }
        }

        private int LabelCount 
        {
            get
            {
                return numLabels;
            }
            set
            {
                // The setter forwards only the difference. Example: with 3 labels here and an
                // owner total of 7, setting 0 gives a delta of -3 and a total of 4, while "+= 1"
                // gives a delta of 1.
                int old = numLabels;
                numLabels = value;
                int delta = numLabels - old;
                owner.LabelCount = owner.LabelCount + delta;
            }
        }

        private System.Windows.Forms.Control labelEditorVal;

        private System.Windows.Forms.Control CurrentLabelEditor 
        {
            get
            {
                return labelEditorVal;
            }
            set
            {
                // The using statement captures the old control before the field is overwritten, so
                // the previous editor is disposed when the block ends. By then Controls.Clear has
                // already taken it off the panel. A null old value is skipped.
                using ( labelEditorVal ) 
                {
                    labelEditorVal = value;

                    // changing the control associated with the group box must be done carefully
                    editLabelPanel.Controls.Clear();
                    // When the new value is null the panel stays hidden and empty.
                    editLabelPanel.Hide();
                    if (labelEditorVal != null)
                    {
                        // The panel takes the editor's own height before Fill docking, so the
                        // editor keeps the height it was built with.
                        editLabelPanel.Height = labelEditorVal.Height;
                        editLabelPanel.Controls.Add(labelEditorVal);
                        labelEditorVal.Dock = DockStyle.Fill;
                        editLabelPanel.Show();
                    }
                }
            }
        }


        public override void InitFocus()
        {
            // Focus moves to the details button only while no next step exists yet.
            if (!HasNext)
            {
                owner.ActiveControl = detailsButton;
            }
        }

        /// <summary>
        /// Each Create…Thumbnail method builds a throwaway sample label and renders it through
        /// CreateThumbnailHelper. Width, height and scale differ per shape: at scale 0.4 the 50x40
        /// bitmap covers 125x100 units of label space.
        /// </summary>
        private Image CreateDetailsThumbnail()
        {
            DetailsLabel p = new DetailsLabel(1.0f, null, string.Empty, string.Empty, string.Empty, null, false);
            return CreateThumbnailHelper(p, 50, 40, 0.4f);
        }

        private Image CreateRectangleThumbnail()
        {
            RectangleLabel positionable = new RectangleLabel(45, RectangleLabelPosition.None);
            return CreateThumbnailHelper(positionable, 50, 25, 1.0f);
        }

        private Image CreateEllipseThumbnail()
        {
            EllipseLabel positionable = new EllipseLabel(43, 22);
            return CreateThumbnailHelper(positionable, 55, 27, 1.0f);
        }

        private Image CreateArrowThumbnail()
        {
            ArrowLabel positionable = new ArrowLabel(1.0f);
            return CreateThumbnailHelper(positionable, 50, 40, 0.35f);
        }

		/// <summary>
		/// Returns a new bitmap that the caller owns and must dispose; the constructor and Dispose
		/// do this for the four button images. Returning inside the using block disposes the
		/// Graphics before the bitmap is used. If painting fails, the bitmap is disposed and the
		/// exception rethrown.
		/// </summary>
		private Image CreateThumbnailHelper(AbstractTextLabel positionable, int width, int height, float scale)
		{
			// make the thumbnail label have a background color so it's easier to see
			positionable.BackgroundColor = Color.MediumBlue;
            DetailsLabel details = positionable as DetailsLabel;
            if (details != null)
            {
                // For a details label the balloon pointer sits at (105, 90). At the 0.4 scale used
                // for details this draws at (42, 36), inside the 50x40 bitmap.
                details.LabelPosition = new Point(105, 90);
            }

			Bitmap thumbnail = null;
            try
            {
                thumbnail = new Bitmap(width, height);
                using (Graphics g = Graphics.FromImage(thumbnail))
                {
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                    g.CompositingQuality = CompositingQuality.HighQuality;
                    // The scale is applied before painting, so the full-size label shrinks into
                    // the small bitmap.
                    g.ScaleTransform(scale, scale);
                    positionable.PaintThumbnail(g);
                    return thumbnail;
                }
            }
            catch(Exception)
            {
				if ( thumbnail != null )
				{
					thumbnail.Dispose();
				}
            	throw;
            }
		}

        /// <summary>
        /// Attaches a help text to each of the five label buttons through InitHelpHelper.
        /// </summary>
        private void InitHelp()
        {
            string s = "Click here to add an editable details \"balloon\"-style" + Environment.NewLine + "label to the map image.";
            InitHelpHelper(detailsButton, s);
            s = "Click here to add an editable arrow-shaped label" + Environment.NewLine + "to the map image.";
            InitHelpHelper(arrowButton, s);
            s = "Click here to add an editable ellipse-shaped label" + Environment.NewLine + "to the map image.";
            InitHelpHelper(ellipseButton, s);
            s = "Click here to add an editable rectangle-shaped label" + Environment.NewLine + "to the map image.";
            InitHelpHelper(rectangleButton, s);
			s = "Click here to remove the currently selected label" + Environment.NewLine + "from the map image.";
			InitHelpHelper(deleteLabelButton, s);
        }

        /// <summary>
        /// required for WinForms Designer support
        /// </summary>
        private EditImageControl() : base(null, null)
        {
            InitializeComponent();
        }

        private EditImageControl(AbstractWizardElement previous, ParentWizardForm owner, RiskMeterCandidate candidate, RiskMeterResult rmResult, RiskMeterMap rmMap, Image mapImage, string defaultAddressLine1, string defaultAddressLine2, bool disposeMapImage, LegendFloodZoneData zoneData) : base(previous, owner)
        {
            try
            {
                // Must run first, because the buttons and editLabelPanel used below are created
                // here.
                InitializeComponent();

                AlternativeAcceptButton = new Button();

                this.defaultAddressLine1 = defaultAddressLine1;
                this.defaultAddressLine2 = defaultAddressLine2;

                deleteLabelButton.Enabled = false;
                // Starting as modified makes the first GetNext call build the next step.
                this.modified = true;

                this.candidate = candidate;
                this.rmResult = rmResult;
                this.rmMap = rmMap;

                Title = "Label Image";
                // Null selects the general instructions text.
                UpdateDescriptionText(null);

                // The toolkit must exist before CreateDetailsLabel runs below, because every
                // details label receives it.
                toolkit = new TraToolkit(owner.TraSettings, owner.ActiveReport);

                // The legend height is derived from the map image width and handed to the
                // ImageEditor along with the flood zone data.
                int height = RiskmeterFloodLegendLabel.CalculateLegendHeight(mapImage.Width);
                ImageEditor e = new ImageEditor(mapImage, height, disposeMapImage, zoneData);
                SecondaryControl = e;
                // needed to keep focus during user control events like mouse wheel
                SecondaryControl.TabStop = false;
                // The editor field must be set before PlaceNewLabel runs, since placement works
                // through it.
                editor = e;

                InitHelp();

                e.PositionableSelected += PositionableSelected;
                e.ImageBoundingBox.MouseDown += PicBox_MouseDown;
				e.ImageBoundingBox.MouseUp += PicBox_MouseUp;
				e.ImageBoundingBox.MouseMove += PicBox_MouseMove;

                arrowThumbnail = CreateArrowThumbnail();
                rectangleThumbnail = CreateRectangleThumbnail();
                ellipseThumbnail = CreateEllipseThumbnail();
                detailsThumbnail = CreateDetailsThumbnail();

                arrowButton.Image = arrowThumbnail;
                rectangleButton.Image = rectangleThumbnail;
                ellipseButton.Image = ellipseThumbnail;
                detailsButton.Image = detailsThumbnail;

				// put a label in the middle of the image
				int xOffset = Convert.ToInt32(Math.Ceiling(editor.Image.Width / 2.0));
				int yOffset = Convert.ToInt32(Math.Ceiling(editor.Image.Height / 2.0));
				// Example: a 501x400 image gives 250.5 rounded up to 251, and 200, so the first
				// label is centred on (251, 200). This label does not pass through
				// CheckLabelCount.
				Point midPoint = new Point(xOffset, yOffset);
				DetailsLabel newDetails = CreateDetailsLabel();
				PlaceNewLabel(newDetails, midPoint);
                // PlaceNewLabel selects the new label, so the selection is cleared afterwards and
                // the control opens with nothing selected.
                editor.SelectedLabel = null;
            }
            catch(Exception)
            {
                // On any failure the thumbnails made so far are disposed before rethrowing,
                // because Dispose will not run on an object whose constructor threw.
                if (arrowThumbnail != null)
                {
                    arrowThumbnail.Dispose();
                }
                if (rectangleThumbnail != null)
                {
                    rectangleThumbnail.Dispose();
                }
                if (ellipseThumbnail != null)
                {
                    ellipseThumbnail.Dispose();
                }
                if (detailsThumbnail != null)
                {
                    detailsThumbnail.Dispose();
                }
                // The map image is disposed only when this control owns it. That is true for the
                // constructor taking a bare image, and false when the image comes from rmMap.
                if (disposeMapImage && mapImage != null)
                {
                    mapImage.Dispose();
                }
                throw;
            }
        }

        /// <summary>
        /// Takes ownership of mapImage and supplies fixed legend values. No candidate, result or
        /// map is given, so the next step receives nulls for them.
        /// </summary>
        public EditImageControl(AbstractWizardElement previous, ParentWizardForm owner, Image mapImage, string defaultAddressLine1, string defaultAddressLine2) : this(previous, owner, null, null, null, mapImage, defaultAddressLine1, defaultAddressLine2, true, new LegendFloodZoneData("NORTH MINEANAPOLIS, METROPOLIS OF", "999999", "Out", "Yes", "Z", "MAP NUMBER", "9999W", "2006-12-31", "99999", "9999.99", "80.000000", "90.000000"))
        {
        }

        /// <summary>
        /// Uses rmMap.MapImage without taking ownership and builds the legend from rmResult, so
        /// rmMap and rmResult must both be non-null.
        /// </summary>
        public EditImageControl(AbstractWizardElement previous, ParentWizardForm owner, RiskMeterCandidate candidate, RiskMeterResult rmResult, RiskMeterMap rmMap, string defaultAddressLine1, string defaultAddressLine2) : this(previous, owner, candidate, rmResult, rmMap, rmMap.MapImage, defaultAddressLine1, defaultAddressLine2, false, GetLegendZoneData(rmResult))
        {
        }

        /// <summary>
        /// Copies the flood-test fields in constructor order. Longitude comes from LocPtX and
        /// latitude from LocPtY, each formatted with ToString under the current culture. rmResult,
        /// its FloodTest and its MapProxy must be non-null.
        /// </summary>
        private static LegendFloodZoneData GetLegendZoneData(RiskMeterResult rmResult)
        {
            RiskMeterFloodTest floodTest = rmResult.FloodTest;
            string longitude = rmResult.MapProxy.LocPtX.ToString();
            string latitude = rmResult.MapProxy.LocPtY.ToString();
            LegendFloodZoneData zoneData = new LegendFloodZoneData(
                floodTest.CommunityName, floodTest.Community, floodTest.Sfha, 
                floodTest.Nearby, floodTest.Zone, floodTest.MapNumber, 
                floodTest.PanelNumber, floodTest.PanelDate, floodTest.FIPS,
                floodTest.CensusTract, longitude, latitude);
            return zoneData;
        }

        /// <summary>
        /// Holds the flood-test values also used for the legend, except the map number. The Nearby
        /// value is stored as Within250Feet.
        /// </summary>
        private class FloodStats
        {
            public readonly string CommunityName;
            public readonly string Community;
            public readonly string Sfha;
            public readonly string Within250Feet;
            public readonly string Zone;
            public readonly string PanelNumber;
            public readonly string PanelDate;
            public readonly string Fips;
            public readonly string CensusTract;
            public readonly string Longitude;
            public readonly string Latitude;

            public FloodStats(string communityName, string community, string sfha, string within250Feet, string zone, string panelNumber, string panelDate, string fips, string censusTract, string longitude, string latitude)
            {
				CommunityName = communityName;
				Community = community;
				Sfha = sfha;
				Within250Feet = within250Feet;
				Zone = zone;
				PanelNumber = panelNumber;
				PanelDate = panelDate;
				Fips = fips;
				CensusTract = censusTract;
				Longitude = longitude;
				Latitude = latitude;
            }

            /// <summary>
            /// Reads the same fields in the same way as GetLegendZoneData.
            /// </summary>
            public FloodStats(RiskMeterResult rmResult)
            {
                RiskMeterFloodTest floodTest = rmResult.FloodTest;
                CommunityName = floodTest.CommunityName;
                Community = floodTest.Community;
                Sfha = floodTest.Sfha;
                Within250Feet = floodTest.Nearby;
                Zone = floodTest.Zone;
                PanelNumber = floodTest.PanelNumber;
                PanelDate = floodTest.PanelDate;
                Fips = floodTest.FIPS;
                CensusTract = floodTest.CensusTract;
                Longitude = rmResult.MapProxy.LocPtX.ToString();
                Latitude = rmResult.MapProxy.LocPtY.ToString();
            }
		}

        private readonly RiskMeterCandidate candidate;
        private readonly RiskMeterMap rmMap;
        private readonly RiskMeterResult rmResult;

        /// <summary>
        /// Set by any label addition, deletion or change; cleared only when GetNext builds a new
        /// next step.
        /// </summary>
        private bool modified;

        /// <summary>
        /// Only owned resources are released here. Setting LabelCount to 0 then takes this
        /// control's labels off the owner's total, on an explicit Dispose only.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (HasAlternativeAcceptButton)
                {
                    AlternativeAcceptButton.Dispose();
                }
                if (arrowThumbnail != null)
                {
                    arrowThumbnail.Dispose();
                }
                if (rectangleThumbnail != null)
                {
                    rectangleThumbnail.Dispose();
                }
                if (ellipseThumbnail != null)
                {
                    ellipseThumbnail.Dispose();
                }
                if (detailsThumbnail != null)
                {
                    detailsThumbnail.Dispose();
                }
                if ( labelEditorVal != null )
                {
                    labelEditorVal.Dispose();
                }
                if ( toolkit != null )
                {
                    toolkit.Dispose();
                }
                if( components != null )
                    components.Dispose();
                // Because of the setter, this subtracts every label still counted here from the
                // owner's total.
                LabelCount = 0;
            }
            base.Dispose( disposing );
        }

        public override bool SupportsSaveImage 
        {
            get
            {
                return true;
            }
        }

        public override void SaveImage()
        {
            if ( SecondaryControl != null && editor.Image != null )
            {
                // The selection is cleared for the save and restored in the finally block, even if
                // the save dialog or the write throws.
                Label toRestore = editor.SelectedLabel;
                editor.SelectedLabel = null;
                try
                {
                    // The editor renders at the owner's draft-to-final scale rather than the
                    // on-screen size.
                    float scale = owner.MapSettings.DraftToFinalScale;
                    editor.SaveImage(owner, owner.SaveImageDialog, scale);
                }
                finally
                {
                    editor.SelectedLabel = toRestore;
                }
            }
        }

        public override bool HasBeenModified 
        {
            get
            {
                return modified;
            }
        }

        public override AbstractWizardElement GetNext()
        {
            // A new PostDataControl is built only when none exists or labels changed since the
            // last build; otherwise the cached step is returned. The editor itself is handed over,
            // so the next step works on the labelled image.
            if ( !HasNext || HasBeenModified )
            {
                PostDataControl c = new PostDataControl(this, owner, candidate, rmResult, rmMap, editor, owner);
                NextControl = c;
                modified = false;
				owner.StatusBarText = "Refreshing preview image.";
            }
            return NextControl;
        }
        
        #region misc

        private System.Windows.Forms.Button ellipseButton;
        private System.Windows.Forms.Button detailsButton;
        private System.Windows.Forms.Panel editLabelPanel;
        private System.Windows.Forms.Button arrowButton;
        private System.Windows.Forms.Button rectangleButton;
        private System.Windows.Forms.Button deleteLabelButton;

        /// <summary>
        /// required for design support
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Image ellipseThumbnail;
        private Image detailsThumbnail;
        private Image arrowThumbnail;
        private Image rectangleThumbnail;
        private readonly TraToolkit toolkit;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rectangleButton = new System.Windows.Forms.Button();
            this.deleteLabelButton = new System.Windows.Forms.Button();
            this.arrowButton = new System.Windows.Forms.Button();
            this.detailsButton = new System.Windows.Forms.Button();
            this.ellipseButton = new System.Windows.Forms.Button();
            this.editLabelPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox selectLabelGroupBox = new System.Windows.Forms.GroupBox();
            selectLabelGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectLabelGroupBox
            // 
            selectLabelGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            selectLabelGroupBox.Controls.Add(this.rectangleButton);
            selectLabelGroupBox.Controls.Add(this.deleteLabelButton);
            selectLabelGroupBox.Controls.Add(this.arrowButton);
            selectLabelGroupBox.Controls.Add(this.detailsButton);
            selectLabelGroupBox.Controls.Add(this.ellipseButton);
            selectLabelGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            selectLabelGroupBox.Location = new System.Drawing.Point(8, 4);
            selectLabelGroupBox.Name = "selectLabelGroupBox";
            selectLabelGroupBox.Size = new System.Drawing.Size(286, 138);
            selectLabelGroupBox.TabIndex = 1;
            selectLabelGroupBox.TabStop = false;
            selectLabelGroupBox.Text = "Labels";
            // 
            // rectangleButton
            // 
            this.rectangleButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.rectangleButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rectangleButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.rectangleButton.Location = new System.Drawing.Point(9, 77);
            this.rectangleButton.Name = "rectangleButton";
            this.rectangleButton.Size = new System.Drawing.Size(90, 52);
            this.rectangleButton.TabIndex = 3;
            this.rectangleButton.Text = "&Rectangle";
            this.rectangleButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.rectangleButton.UseVisualStyleBackColor = true;
            this.rectangleButton.Click += new System.EventHandler(this.rectangleButton_Click);
            // 
            // deleteLabelButton
            // 
            this.deleteLabelButton.Location = new System.Drawing.Point(205, 97);
            this.deleteLabelButton.Name = "deleteLabelButton";
            this.deleteLabelButton.Size = new System.Drawing.Size(72, 32);
            this.deleteLabelButton.TabIndex = 5;
            this.deleteLabelButton.Text = "&Delete";
            this.deleteLabelButton.Click += new System.EventHandler(this.deleteLabelButton_Click);
            // 
            // arrowButton
            // 
            this.arrowButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.arrowButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.arrowButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.arrowButton.Location = new System.Drawing.Point(105, 19);
            this.arrowButton.Name = "arrowButton";
            this.arrowButton.Size = new System.Drawing.Size(90, 52);
            this.arrowButton.TabIndex = 2;
            this.arrowButton.Text = "&Arrow";
            this.arrowButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.arrowButton.UseVisualStyleBackColor = true;
            this.arrowButton.Click += new System.EventHandler(this.arrowButton_Click);
            // 
            // detailsButton
            // 
            this.detailsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.detailsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.detailsButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.detailsButton.Location = new System.Drawing.Point(9, 19);
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Size = new System.Drawing.Size(90, 52);
            this.detailsButton.TabIndex = 1;
            this.detailsButton.Text = "De&tails";
            this.detailsButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
            // 
            // ellipseButton
            // 
            this.ellipseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ellipseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ellipseButton.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.ellipseButton.Location = new System.Drawing.Point(105, 77);
            this.ellipseButton.Name = "ellipseButton";
            this.ellipseButton.Size = new System.Drawing.Size(90, 52);
            this.ellipseButton.TabIndex = 4;
            this.ellipseButton.Text = "Ell&ipse";
            this.ellipseButton.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ellipseButton.UseVisualStyleBackColor = true;
            this.ellipseButton.Click += new System.EventHandler(this.ellipseButton_Click);
            // 
            // editLabelPanel
            // 
            this.editLabelPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editLabelPanel.Location = new System.Drawing.Point(8, 148);
            this.editLabelPanel.Name = "editLabelPanel";
            this.editLabelPanel.Size = new System.Drawing.Size(286, 8);
            this.editLabelPanel.TabIndex = 3;
            // 
            // EditImageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Controls.Add(selectLabelGroupBox);
            this.Controls.Add(this.editLabelPanel);
            this.Name = "EditImageControl";
            this.Size = new System.Drawing.Size(302, 164);
            selectLabelGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private void arrowButton_Click(object sender, System.EventArgs e)
        {
            // Each add button checks the owner-wide limit before creating its label.
            if( CheckLabelCount() )
            {
                AbstractTextLabel p = new ArrowLabel(1.0f);
                PlaceNewLabel(p);
            }
        }

        private void detailsButton_Click(object sender, System.EventArgs e)
        {
			if ( CheckLabelCount() )
			{
				AbstractTextLabel p = CreateDetailsLabel();
                PlaceNewLabel(p);
			}
        }

        /// <summary>
        /// Passed to details labels as their address-check callback. It stores the checkbox state
        /// in the owner's settings, so the next details label starts with the same state.
        /// </summary>
        private void UpdateLabelGetsAddrFromTraConfig(bool isChecked)
        {
            owner.TraMapSettings.LabelGetsAddrFromTra = isChecked;
        }

        private DetailsLabel CreateDetailsLabel()
        {
            // Every details label gets the shared toolkit, the default address lines and the
            // stored checkbox state.
            UpdateAddressCheckDelegate del = UpdateLabelGetsAddrFromTraConfig;
            bool isChecked = owner.TraMapSettings.LabelGetsAddrFromTra;
            DetailsLabel p = new DetailsLabel(1.0f, toolkit, this.defaultAddressLine1, this.defaultAddressLine2, string.Empty, del, isChecked);
			p.CompNumberString = "1";
            return p;
        }

        private void ellipseButton_Click(object sender, System.EventArgs e)
        {
			if ( CheckLabelCount() )
			{
				AbstractTextLabel p = new EllipseLabel(100, 50);
                PlaceNewLabel(p);
			}
        }

        private void rectangleButton_Click(object sender, System.EventArgs e)
        {
            if( CheckLabelCount() )
            {
				AbstractTextLabel p = new RectangleLabel(100, RectangleLabelPosition.None);
                PlaceNewLabel(p);
            }
        }

        private bool CheckLabelCount()
        {
            int maxLabels = owner.TraMapSettings.MaxLabels;
			if ( owner.LabelCount >= maxLabels )
			{
				// Example: with MaxLabels 10 and an owner total of 10, this dialog is shown and no
				// label is created. The total counts labels on all open images.
				string message = string.Format("You have met the maximum label limit of {0}.{1}Please delete some labels from your currently{1}open image(s) before creating any more.", maxLabels, Environment.NewLine);
                GuiUtility.ShowErrorDialog(owner, message);
				return false;
			}
			return true;
        }

		private void PlaceNewLabel(AbstractTextLabel label, Point midPoint)
		{
			// A null label is ignored without touching the count or the selection.
			if ( label != null )
			{
				// The handlers are attached before placement so later moves repaint the right
				// areas and set modified.
				label.PositionableChanging += label_PositionableChanging;
				label.PositionableChanged += label_PositionableChanged;
				label.Text = "Subject";

				// put the label in the middle of the image
				DetailsLabel details = label as DetailsLabel;
				if (details != null)
				{
					details.LabelPosition = midPoint;

					// move the label if we place it directly in middle the image
					Point moved = new Point(midPoint.X - 50, midPoint.Y - 75);

					editor.PlacePositionable(label, moved);
				}
				else
				{
					editor.PlacePositionable(label, midPoint);
				}

				editor.AddPositionable(label);
				editor.SelectedLabel = label;
				// The mouse position is seeded with the midpoint so the editor starts from the
				// label's location.
				editor.LastMousePosition = midPoint;

				// default behavior for outside label
				if (label.SupportsRotation)
				{
					// Only labels that report SupportsRotation, such as arrows in the shown
					// handlers, get this starting rotation.
					label.Rotation = 135;
				}

				// increase the label count
				LabelCount += 1;
			}
		}

		private void PlaceNewLabel(AbstractTextLabel label)
		{
			// User-added labels are centred on the editor's visible client area rather than the
			// image, and they mark the control modified.
			Point midPoint = editor.GetMidClientPoint();
			PlaceNewLabel(label, midPoint);
			modified = true;
		}

		private void deleteLabelButton_Click(object sender, System.EventArgs e)
		{
			Label p = editor.SelectedLabel;
            // Does nothing when no label is selected. Otherwise the selection is cleared before
            // the label is removed, and the count is lowered afterwards.
            if( p != null )
            {
                editor.SelectedLabel = null;
                editor.RemovePositionable(p, true);
                editor.StartDelayedRefresh();
                modified = true;
				LabelCount -= 1;
            }
		}

        /// <summary>
        /// Repaints the label's area, schedules a refresh and marks the control modified, so the
        /// next step is rebuilt.
        /// </summary>
        private void label_PositionableChanged(Label p)
        {
            // update the location of the positionable
            editor.InvalidatePositionableArea(p, true);
            editor.StartDelayedRefresh();
            modified = true;
        }

        /// <summary>
        /// Only invalidates the label's area. It does not set modified or start a refresh.
        /// </summary>
        private void label_PositionableChanging(Label p)
        {
            editor.InvalidatePositionableArea(p, true);
        }

        private void PositionableSelected(Label previous, Label current)
        {
            // Both the old and the new selection are repainted, so the previous label loses its
            // selected look and the new one gains it.
            if ( previous != null ) 
            {
                editor.InvalidatePositionableArea(previous, true);
                editor.StartDelayedRefresh();
            }

            if ( current != null )
            {
                editor.InvalidatePositionableArea(current, true);
                editor.StartDelayedRefresh();
            }

            if ( current != null )
            {
                // This local shadows the editor field, so inside this block "editor" means the new
                // per-label Control.
                Control editor = null;
                try
                {
                    editor = current.CreateEditor();
                    CurrentLabelEditor = editor;
                    deleteLabelButton.Enabled = true;
                }
                catch(Exception)
                {
                    // If assigning the new editor control fails, it is disposed here and the
                    // exception rethrown.
                    if (editor != null)
                    {
                        editor.Dispose();
                    }
                    throw;
                }
            }
            else
            {
                CurrentLabelEditor = null;
                // With no selection there is nothing to delete, so the button is disabled.
                deleteLabelButton.Enabled = false;
            }

            UpdateDescriptionText(current);
        }

        private void UpdateDescriptionText(Label label)
        {
            // The text is chosen by the label's runtime type. Null or any other type falls through
            // to the general instructions.
            if (label is ArrowLabel)
            {
				Description = "Arrow labels can be manually placed by left clicking on the label and dragging. Arrow labels may be rotated by right clicking on the label and dragging the mouse around the position that the arrow is pointing to.";
            }
			else if (label is DetailsLabel)
            {
                Description = "Detail labels can be manually placed by left clicking on the label and dragging the mouse.  The balloon pointer can be positioned independently by right clicking the label and dragging.";
            }
            else if (label is RectangleLabel || label is EllipseLabel)
            {
                Description = "Rectangle and Ellipse labels can be manually placed by left clicking on the label and dragging the mouse.";
            }
            else
            {
                Description = "Click a button in the Labels section to add a label to the image.  To delete a label, left click on the label in the image to select it and then click the Delete button.  ";
                if ( AllowsNext )
                {
                    Description += "When you are ready to post flood data to the appraisal, click Next.";
                }
            }
        }

        private void PicBox_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point mousePosition = new Point(e.X, e.Y);
            Label positionable = editor.GetPositionable(mousePosition);

            if (positionable != null)
            {
                // Clicking a label that does not support selection clears the selection and starts
                // no hold.
                if (positionable.SupportsSelection == false)
                {
                    editor.SelectedLabel = null;
                    return;
                }
            }

            // Selection changes only when a different label, or empty space, is hit. Re-clicking
            // the selected label keeps its editor control instead of rebuilding it.
            if (editor.SelectedLabel != positionable)
            {
				editor.LastMousePosition = mousePosition;
                editor.SelectedLabel = positionable;
            }

            if (positionable != null)
			{
	            // This records the grab point and hold state that PicBox_MouseMove uses to drag or
	            // rotate.
	            positionable.LastMouseDownPoint = mousePosition;
				positionable.IsHeld = true;
			}
        }

		private void PicBox_MouseUp( object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(editor.SelectedLabel != null)
			{
				// Releasing any button ends the hold on the selected label.
				editor.SelectedLabel.IsHeld = false;

                // snap the rotation when a right-button drag ends
                if(e.Button == System.Windows.Forms.MouseButtons.Right && editor.SelectedLabel.SupportsRotation)
                {
                    // Snapping happens only when a right-button drag ends and the label supports
                    // rotation.
                    editor.SelectedLabel.SnapRotation();
                }
			}
		}

		/// <summary>
		/// This moves the selected positionable.  To rotate it, right-click on the selected positionable and drag.
		/// </summary>
		private void PicBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Point mousePosition = new Point(e.X, e.Y);

			if ( editor.SelectedLabel != null && editor.SelectedLabel.IsHeld )
			{			
                // don't move or rotate if the mouse didn't actually move
                if(editor.SelectedLabel.Position.Equals( mousePosition) == false )
                { 
                    if (e.Button == MouseButtons.Left)
                    {
                        // Movement is applied only while the pointer is inside the picture box.
                        // The mouse position and refresh are still updated outside it.
                        if (editor.PointWithinPictureBox(mousePosition))
                        {
                            Point movedPosition = CalculateMovedDistance(editor.SelectedLabel, mousePosition);
                            editor.SelectedLabel.Position = movedPosition;
                            // Resetting the grab point means the next move event adds only the
                            // newly travelled distance.
                            editor.SelectedLabel.LastMouseDownPoint = mousePosition;
                        }

                        editor.LastMousePosition = mousePosition;
                        editor.StartDelayedRefresh();
                    }
                    else if (e.Button == MouseButtons.Right)
                    {
                        // A right-drag on a details label moves its balloon pointer to the mouse.
                        // The rotation step below runs too if the label supports rotation.
                        if (editor.SelectedLabel is DetailsLabel)
                        {
                            DetailsLabel selected = (DetailsLabel)editor.SelectedLabel;
                            editor.LastMousePosition = mousePosition;
                            selected.LabelPosition = mousePosition;
                        }

                        if (editor.SelectedLabel.SupportsRotation)
                        {
                            // The reference point sits one pixel above the label, so the angle is
                            // measured from straight up to the mouse.
                            int y = editor.SelectedLabel.Position.Y - 1; // get a point directly above the position
                            Point vertical = new Point(editor.SelectedLabel.Position.X, y);

                            // get an angle between the vertical position, the position and the mouse point
                            float angle = Convert.ToSingle(MathUtility.GetAngle(editor.SelectedLabel.Position, vertical, mousePosition));

                            // if the mouse is left of the center, invert the angle we are calculating
                            if (e.X < editor.SelectedLabel.Position.X)
                            {
                                angle = -angle;
                            }

                            editor.SelectedLabel.Rotation = angle;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Returns the position shifted by the mouse travel since the last grab point. Example:
		/// position (200, 120), grab point (210, 130) and mouse (215, 128) give a delta of (5, -2)
		/// and a result of (205, 118).
		/// </summary>
		private Point CalculateMovedDistance(AbstractLabel p, Point mousePosition)
		{
			int distanceX = mousePosition.X - p.LastMouseDownPoint.X;
			int distanceY = mousePosition.Y - p.LastMouseDownPoint.Y;
			
			int newX = p.Position.X + distanceX;
			int newY = p.Position.Y + distanceY;
			
			Point movedPosition = new Point(newX, newY);
			return movedPosition;
		}
    }
}
