/*
 * Shows an image in a scrollable picture box and draws a list of movable labels over it, including
 * an optional legend strip under the image and a compass near its lower right corner. The labels
 * list is the shared state: adding, removing and placing a label each invalidate that label's
 * clipping region, either at once or queued for a timer tick that flushes the queue. List order is
 * the drawing order, so later labels paint on top, and hit testing walks the list backwards to
 * match. CreateImage renders the image and labels into a new scaled bitmap with the selection
 * cleared, and SaveImage writes it in a format chosen from the file name or the dialog filter.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Branevik.TraMap.Labels;

namespace Branevik.TraMap.Gui
{
    public class ImageEditor : UserControl
    {
        /// <summary>
        /// Raised from the SelectedLabel setter with the previous and the new selection, either of
        /// which may be null, after both Selected flags have been updated.
        /// </summary>
        public event LabelSelectedEventHandler PositionableSelected;

        private LegendFloodZoneData zoneDataValue;
        public LegendFloodZoneData ZoneData
        {
            get
            {
                return zoneDataValue;
            }
            set
            {
                // Assigning the legend data only rebuilds the legend when the value differs, or
                // when no data was set before, and only on an image with a legend area; else the
                // next image picks the data up.
                if (zoneDataValue == null || !(zoneDataValue.Equals(value)))
                {
                    zoneDataValue = value;
                    if (Image != null && legendHeight != -1) RefreshLegend();
                }
            }
        }

        private AbstractLabel currentSelectedLabel;
        public AbstractLabel SelectedLabel
        {
            get { return currentSelectedLabel; }
            set
            {
                // Assigning the label that is already selected does nothing and raises no event.
                if (currentSelectedLabel != value)
                {
                    AbstractLabel oldSelectedLabel = currentSelectedLabel;
                    if (currentSelectedLabel != null) currentSelectedLabel.Selected = false;
                    currentSelectedLabel = value;
                    if (currentSelectedLabel != null)
                    {
                        currentSelectedLabel.Selected = true;
                        // Removing and re-adding moves the new selection to the end of the list,
                        // so it paints on top and wins hit tests, and both calls invalidate its
                        // area. The label must already be in the list, because RemovePositionable
                        // throws ArgumentException otherwise.
                        RemovePositionable(currentSelectedLabel);
                        AddPositionable(currentSelectedLabel);
                    }
                    if (PositionableSelected != null) PositionableSelected(oldSelectedLabel, this.SelectedLabel);
                }
            }
        }
        private PictureBox imageBox;
        /// <summary>
        /// The picture box is sized to the image plus the legend strip, and all label positions are
        /// in its coordinates.
        /// </summary>
        public PictureBox ImageBoundingBox
        {
            get { return imageBox; }
        }

        private Image currentImage;
        public Image Image
        {
            get { return currentImage; }
            set
            {
                // The replaced image is disposed in the finally block, only when this editor owns
                // its images, even if rebuilding the legend or compass throws.
                Image oldImage = null;
                try
                {
                    oldImage = currentImage;
                    Invalidate(true);
                    currentImage = value;
                    if (value != null)
                    {
                        // The box is first sized to the bare image; AddLegend and AddCompass then
                        // grow its height by the legend strip. A null image shrinks the box to 1
                        // by 1 and adds no legend or compass.
                        ImageBoundingBox.Size = value.Size;
                        if (legendHeight != -1) RefreshLegend();
                        RefreshCompass();
                    }
                    else ImageBoundingBox.Size = new Size(1, 1);
                    ImageBoundingBox.Image = value;
                    Invalidate(true);
                }
                finally
                {
                    if (disposeImage && oldImage != null)
                        oldImage.Dispose();
                }
            }
        }

        private void RefreshLegend()
        {
            // Drops the old legend label and builds a fresh one from the current zone data and
            // image width.
            RemoveLegend();
            AddLegend();
        }

        private void AddLegend()
        {
            // For a 400 by 300 image and a legend height of 60, the box becomes 400 by 360 and the
            // legend sits at (0, 300), just under the image.
            int totalHeight = Image.Height + legendHeight;
            ImageBoundingBox.Size = new Size(Image.Width, totalHeight);
            RiskmeterFloodLegendLabel l = new RiskmeterFloodLegendLabel(Image.Width, zoneDataValue);
            Point location = new Point(0, Image.Height);
            l.Position = location;
            AddPositionable(l);
        }

        private void RemoveLegend()
        {
            // Only the first legend found is removed. Returning right after the removal keeps the
            // foreach from stepping on over the changed list, which would throw; the finally block
            // still disposes the label.
            foreach (AbstractLabel p in labels)
            {
                if (IsLegend(p))
                {
                    try
                    {
                        RemovePositionable(p);
                        return;
                    }
                    finally
                    {
                        p.Dispose();
                    }
                }
            }
        }

        public bool IsLegend(AbstractLabel p)
        {
            return (p is RiskmeterFloodLegendLabel);
        }

        private void RefreshCompass()
        {
            RemoveCompass();
            AddCompass();
        }

        private void AddCompass()
        {
            // The box height includes the legend strip whenever one is configured. For a 400 by
            // 300 image the compass is placed at (375, 257).
            int totalHeight = Image.Height + (legendHeight != -1 ? legendHeight : 0);
            ImageBoundingBox.Size = new Size(Image.Width, totalHeight);
            CompassLabel l = new CompassLabel(0.25f);
            Point location = new Point(Image.Width - 25, Image.Height - 43);
            l.Position = location;
            AddPositionable(l);
        }

        private void RemoveCompass()
        {
            // Same pattern as RemoveLegend: remove the first compass, leave the loop at once, and
            // dispose the label.
            foreach (AbstractLabel p in labels)
            {
                if (IsCompass(p))
                {
                    try
                    {
                        RemovePositionable(p);
                        return;
                    }
                    finally
                    {
                        p.Dispose();
                    }
                }
            }
        }

        public bool IsCompass(AbstractLabel p)
        {
            return (p is CompassLabel);
        }

        /// <summary>
        /// Returns the centre of the visible part of the picture box in its own coordinates. On an
        /// axis where the box is larger than the view, the centre of the view is shifted by the
        /// scroll offset: with a client width of 256 scrolled 100 pixels right, DisplayRectangle.X
        /// is -100 and midX is 128 + 100 = 228. Otherwise it is the centre of the box.
        /// </summary>
        public Point GetMidClientPoint()
        {
            int midX = 0;
            int midY = 0;

            if (this.ClientRectangle.Width < ImageBoundingBox.ClientRectangle.Width)
            {
                int displayOffX = -1 * this.DisplayRectangle.X;
                midX = this.ClientRectangle.Width / 2;
                midX += displayOffX;
            }
            else
            {
                midX = ImageBoundingBox.ClientRectangle.Width / 2;
            }

            if (this.ClientRectangle.Height < ImageBoundingBox.ClientRectangle.Height)
            {
                int displayOffY = -1 * this.DisplayRectangle.Y;
                midY = this.ClientRectangle.Height / 2;
                midY += displayOffY;
            }
            else
            {
                midY = ImageBoundingBox.ClientRectangle.Height / 2;
            }
            return new Point(midX, midY);
        }

        public bool InsidePositionable(Point p)
        {
            AbstractLabel positionable = GetPositionable(p);
            return positionable != null;
        }

        /// <summary>
        /// Returns null when no label contains the point.
        /// </summary>
        public AbstractLabel GetPositionable(Point p)
        {
            // reverse looping allows us to check for the topmost visible first
            for (int i = labels.Count - 1; i >= 0; i--)
            {
                AbstractLabel toTest = labels[i];
                if (toTest.ContainsPoint(p)) return toTest;
            }
            return null;
        }

        /// <summary>
        /// -1 means no legend strip; any other value is the number of extra pixel rows below the
        /// image.
        /// </summary>
        private readonly int legendHeight;
        /// <summary>
        /// When true, the editor disposes each image it replaces and the current image when it is
        /// disposed.
        /// </summary>
        private readonly bool disposeImage;

        /// <summary>
        /// Regions waiting for a delayed repaint; each is disposed once SyncInvalidate flushes it.
        /// </summary>
        private readonly Queue<Region> invalidatedRegions;
        private readonly List<AbstractLabel> labels;
        private readonly Timer refreshTimer;
        /// <summary>
        /// Read by SyncInvalidate, which scrolls toward this point while a label is selected.
        /// </summary>
        public Point LastMousePosition;

        /// <summary>
        /// Builds an editor with no image, no legend strip and zone data made of empty strings.
        /// </summary>
        private ImageEditor()
            : this(null, -1, false, new LegendFloodZoneData("", "", "", "", "", "", "", "", "", "", "", ""))
        {
        }

        public ImageEditor(Image img, int legendHeight, bool disposeImage, LegendFloodZoneData zoneData)
        {
            InitializeComponent();
            this.zoneDataValue = zoneData;
            this.disposeImage = disposeImage;
            this.legendHeight = legendHeight;
            this.labels = new List<AbstractLabel>(101);
            this.LastMousePosition = new Point(0, 0);
            this.invalidatedRegions = new Queue<Region>(101);
            try
            {
                this.refreshTimer = new Timer();
                this.Dock = DockStyle.Fill;
                // The Image setter reads legendHeight, labels and disposeImage, so it must run
                // only after those fields are assigned.
                this.Image = img;
                this.imageBox.AllowDrop = true;
                // The timer only ticks after StartDelayedRefresh, and each tick stops it again, so
                // one start gives one flush about 15 ms later.
                refreshTimer.Interval = 15;
                refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            }
            catch(Exception)
            {
                // only if an exception was thrown during construction, dispose resources allocated here.
                if (refreshTimer != null) refreshTimer.Dispose();
                throw;
            }
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            SyncInvalidate();
        }

        private void SyncInvalidate()
        {
            // Stopping first makes every flush, whether from a tick or an immediate invalidation,
            // cancel any pending tick.
            refreshTimer.Stop();
            // Each flush scrolls at most one 5-pixel step toward the last mouse position.
            if (SelectedLabel != null)
                ScrollPositionIntoView(this.LastMousePosition);
            while (invalidatedRegions.Count > 0)
            {
                // Each queued region is disposed right after it is passed to the picture box.
                using (Region r = invalidatedRegions.Dequeue())
                    imageBox.Invalidate(r);
            }
        }

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the timer, every label still in the list, any regions still queued, and the
            // current image when this editor owns it.
            if (disposing)
            {
                if (this.refreshTimer != null)
                {
                    this.refreshTimer.Stop();
                    this.refreshTimer.Dispose();
                }
                if (this.labels != null)
                {
                    foreach (AbstractLabel p in this.labels)
                    {
                        p.Dispose();
                    }
                }
                if (this.invalidatedRegions != null)
                {
                    foreach (Region r in this.invalidatedRegions)
                    {
                        r.Dispose();
                    }
                }
                if (this.disposeImage && this.Image != null)
                {
                    this.Image.Dispose();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // imageBox
            // 
            this.imageBox.BackColor = System.Drawing.Color.White;
            this.imageBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.imageBox.Location = new System.Drawing.Point(0, 0);
            this.imageBox.Name = "imageBox";
            this.imageBox.Size = new System.Drawing.Size(208, 248);
            this.imageBox.TabIndex = 0;
            this.imageBox.TabStop = false;
            this.imageBox.Paint += new System.Windows.Forms.PaintEventHandler(this.picBox_Paint);
            // 
            // ImageEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.Controls.Add(this.imageBox);
            this.DoubleBuffered = true;
            this.Name = "ImageEditor";
            this.Size = new System.Drawing.Size(256, 288);
            ((System.ComponentModel.ISupportInitialize)(this.imageBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void picBox_Paint(object sender, PaintEventArgs e)
        {
            // The PictureBox already draws its own image, so only the labels are painted here.
            PaintToGraphicsHelper(e.Graphics, false);
        }

        public void PaintToGraphics(Graphics g)
        {
            // Draws the image as well, for rendering onto a surface that has no picture box behind
            // it.
            PaintToGraphicsHelper(g, true);
        }

        public void PaintToGraphicsHelper(Graphics g, bool paintImageToGraphics)
        {
            // The container keeps the quality settings local, and EndContainer in the finally
            // block restores the caller's Graphics state even if a label's Paint throws.
            GraphicsContainer gc = g.BeginContainer();
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.InterpolationMode = InterpolationMode.Bicubic;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.CompositingQuality = CompositingQuality.HighQuality;
                if (paintImageToGraphics && this.Image != null)
                {
                    g.DrawImage(Image, new Point(0, 0));
                }
                using (SolidBrush b = new SolidBrush(Color.Black))
                {
                    using (Pen p = new Pen(Color.Black))
                    {
                        // List order is paint order, so the last label ends up on top.
                        foreach (AbstractLabel pos in labels)
                        {
                            if (pos != null)
                                pos.Paint(g, b, p);
                        }
                    }
                }
            }
            finally
            {
                g.EndContainer(gc);
            }
        }

        private void CreateImageHelper(Graphics g, float scale)
        {
            GraphicsContainer gc = g.BeginContainer();
            try
            {
                // Appending the scale shrinks or grows everything drawn afterwards, image and
                // labels alike.
                g.ScaleTransform(scale, scale, MatrixOrder.Append);
                PaintToGraphics(g);
            }
            finally
            {
                g.EndContainer(gc);
            }
        }

        public Image CreateImage(float scale)
        {
            // the new bitmaps width and height must be a whole number
            double actualScale = Convert.ToDouble(scale);
            // Rounding up keeps the whole scaled drawing inside the bitmap: a 401 by 360 box at
            // scale 0.5 gives 200.5 and 180, so the bitmap is 201 by 180.
            double actualWidthDbl = Math.Ceiling(ImageBoundingBox.Width * actualScale);
            double actualHeightDbl = Math.Ceiling(ImageBoundingBox.Height * actualScale);
            int actualWidth = Convert.ToInt32(actualWidthDbl); // possible OverflowException
            int actualHeight = Convert.ToInt32(actualHeightDbl); // possible OverflowException
            Bitmap newImage = null;
            // capture the selected label and temporarily set the selection to null.
            AbstractLabel selectedLabel = this.SelectedLabel;
            try
            {
                // Clearing and later restoring the selection goes through the SelectedLabel
                // setter, so PositionableSelected fires twice and the restored label moves to the
                // end of the list again.
                this.SelectedLabel = null;
                // create the new bitmap
                newImage = new Bitmap(actualWidth, actualHeight);
                using (Graphics g = Graphics.FromImage(newImage))
                {
                    CreateImageHelper(g, scale);
                }
                return newImage;
            }
            catch (Exception)
            {
                // The bitmap is disposed only on failure; on success the caller owns it and must
                // dispose it.
                if (newImage != null) newImage.Dispose();
                throw;
            }
            finally
            {
                // restore the selected label to its former selected state.
                this.SelectedLabel = selectedLabel;
            }
        }

        public void SaveImage(Form parentForm, SaveFileDialog saveImageDialog, float scale)
        {
            // Nothing is rendered or written if the dialog is cancelled.
            if (saveImageDialog.ShowDialog(parentForm) == DialogResult.OK)
            {
                try
                {
                    if (parentForm != null) parentForm.Cursor = Cursors.WaitCursor;
                    string filename = saveImageDialog.FileName;
                    // The bitmap is disposed after saving, and the cursor goes back to the default
                    // even if rendering or saving throws.
                    using (Image img = CreateImage(scale))
                    {
                        ImageFormat f = GetSelectedImageFormat(saveImageDialog);
                        img.Save(filename, f);
                    }
                }
                finally
                {
                    if (parentForm != null) parentForm.Cursor = Cursors.Default;
                }
            }
        }

        private ImageFormat GetSelectedImageFormat(SaveFileDialog saveImageDialog)
        {
            string filename = saveImageDialog.FileName;
            // The extension test is case-sensitive, so a name such as MAP.JPG falls through to the
            // filter index.
            if (filename.EndsWith(".jpg") || filename.EndsWith(".jpeg") || filename.EndsWith(".jpe") || filename.EndsWith(".jfif")) return ImageFormat.Jpeg;
            if (filename.EndsWith(".bmp")) return ImageFormat.Bmp;
            if (filename.EndsWith(".png")) return ImageFormat.Png;
            if (filename.EndsWith(".tiff") || filename.EndsWith(".tif")) return ImageFormat.Tiff;
            if (filename.EndsWith(".gif")) return ImageFormat.Gif;

            // FilterIndex counts from 1; indexes 1 to 5 map to these formats in turn, and any
            // other index gives JPEG.
            if (saveImageDialog.FilterIndex == 1) return ImageFormat.Jpeg;
            if (saveImageDialog.FilterIndex == 2) return ImageFormat.Bmp;
            if (saveImageDialog.FilterIndex == 3) return ImageFormat.Png;
            if (saveImageDialog.FilterIndex == 4) return ImageFormat.Tiff;
            if (saveImageDialog.FilterIndex == 5) return ImageFormat.Gif;
            return ImageFormat.Jpeg;
        }

        public bool PointWithinPictureBox(Point p)
        {
            return PointWithinControlClientArea(ImageBoundingBox, p);
        }

        public bool PointWithinImageEditor(Point p)
        {
            return PointWithinControlClientArea(this, p);
        }

        private bool PointWithinControlClientArea(Control ctrl, Point p)
        {
            // The point is tested in the control's own client coordinates, not in screen
            // coordinates.
            using (Region r = new Region(ctrl.ClientRectangle))
            {
                return r.IsVisible(p);
            }
        }

        public void ScrollPositionIntoView(Point p)
        {
            int x = p.X;
            int y = p.Y;

            // DisplayRectangle is negative when scrolled, so these offsets are the scrolled
            // distances, and visibleX and visibleY are the far edges of the view.
            int offsetX = -1 * this.DisplayRectangle.X;
            int offsetY = -1 * this.DisplayRectangle.Y;

            int visibleX = offsetX + this.ClientRectangle.Width;
            int visibleY = offsetY + this.ClientRectangle.Height;

            #region Set New Scroll Point
            int newScrollX = offsetX; int newScrollY = offsetY;
            // A point outside the view moves the scroll by 5 pixels per call. With offsetX 100 and
            // a client width of 256, the far edge is 356, so x = 360 gives a new scroll X of 105.
            if (x < offsetX) newScrollX -= 5;
            else if (x > visibleX) newScrollX += 5;
            if (y < offsetY) newScrollY -= 5;
            else if (y > visibleY) newScrollY += 5;
            #endregion
            
            Point scrollPoint = new Point(newScrollX, newScrollY);
            this.AutoScrollPosition = scrollPoint;
        }

        public void PlacePositionable(AbstractLabel element, Point clientPoint)
        {
            PlacePositionable(element, clientPoint, false);
        }

        public void PlacePositionable(AbstractLabel element, Point clientPoint, bool delayedInvalidate)
        {
            // Invalidating both before and after the move repaints the old spot without the label
            // and the new spot with it.
            InvalidatePositionableArea(element, delayedInvalidate);
            element.Position = clientPoint;
            InvalidatePositionableArea(element, delayedInvalidate);
        }

        public void InvalidatePositionableArea(AbstractLabel element)
        {
            InvalidatePositionableArea(element, false);
        }

        /// <summary>
        /// Delayed regions are queued and disposed later by SyncInvalidate; immediate ones are
        /// invalidated, disposed, and followed by a flush of everything already queued. The catch
        /// block disposes the region only when it was neither queued nor released.
        /// </summary>
        public void InvalidatePositionableArea(AbstractLabel element, bool delayInvalidate)
        {
            Region invalid = null;
            try
            {
                invalid = element.GetClippingRegion();
                if (delayInvalidate)
                {
                    invalidatedRegions.Enqueue(invalid);
                }
                else
                {
                    imageBox.Invalidate(invalid);
                    invalid.Dispose();
                    SyncInvalidate();
                }
            }
            catch(Exception)
            {
                if (invalid != null) invalid.Dispose();
                throw;
            }
        }

        public void AddPositionable(AbstractLabel element)
        {
            AddPositionable(element, false);
        }

        public void AddPositionable(AbstractLabel element, bool delayedInvalidate)
        {
            // Throws ArgumentException on null or on a label already in the list. A new label goes
            // to the end, so it paints on top.
            if (element == null)
                throw new ArgumentException("A Positionable label can not be null.");
            if (ContainsPositionable(element))
                throw new ArgumentException("The specified Positionable has already been added.");
            labels.Add(element);
            InvalidatePositionableArea(element, delayedInvalidate);
        }

        public void RemovePositionable(AbstractLabel element)
        {
            RemovePositionable(element, false);
        }

        public void RemovePositionable(AbstractLabel element, bool delayedInvalidate)
        {
            if (ContainsPositionable(element))
            {
                // Invalidating before removal lets the area repaint without the label. The label
                // is not disposed here, and removing one that is not in the list throws
                // ArgumentException.
                InvalidatePositionableArea(element, delayedInvalidate);
                labels.Remove(element);
            }
            else
                throw new ArgumentException("The specified Positionable could not be removed.");
        }

        public bool ContainsPositionable(AbstractLabel element)
        {
            return labels.Contains(element);
        }

        public void StartDelayedRefresh()
        {
            // Queued regions are flushed on the next tick instead of right away.
            this.refreshTimer.Start();
        }
    }
}
