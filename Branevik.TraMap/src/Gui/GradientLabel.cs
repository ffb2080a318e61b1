/*
 * Paints a label's background as a left-to-right gradient between two colours, which start as the
 * active caption colours and repaint the label as soon as either one changes. The base background
 * is painted first and then fully covered by the gradient over the client rectangle.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Branevik.TraMap.Gui
{
    public class GradientLabel : Label
    {
        private Color left;

        public Color LeftColor
        {
            get { return left; }
            // Refresh repaints at once, so setting both colours in a row paints twice.
            set { left = value; Refresh(); }
        }

        private Color right;

        public Color RightColor
        {
            get { return right; }
            set { right = value; Refresh(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, LeftColor, RightColor, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(b, ClientRectangle);
            }
        }

        public GradientLabel()
        {
            LeftColor = SystemColors.ActiveCaption;
            RightColor = SystemColors.GradientActiveCaption;
            ForeColor = SystemColors.ActiveCaptionText;
        }
    }
}
