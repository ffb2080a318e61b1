using System.Drawing;
using System.Drawing.Drawing2D;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// An arrow whose tip is at Position, with its text in the shaft. Unrotated the shaft runs
	/// straight up from the tip; Rotation turns it about the tip.
	/// </summary>
	public class ArrowLabel : AbstractTextLabel
	{
		public ArrowLabel(float scale) : base(scale)
		{
		}

		public override bool SupportsRotation
		{
			get { return true; }
		}

		protected override Point ThumbnailPosition
		{
			get { return new Point(71, 118); }
		}

		private Rectangle Shaft
		{
			get
			{
				Size text = MeasureText(Text);
				int width = System.Math.Max((int)(18 * Scale), text.Height + 6);
				int length = System.Math.Max((int)(50 * Scale), text.Width + 12);
				int head = (int)(18 * Scale);
				return new Rectangle(Position.X - width / 2, Position.Y - head - length, width, length);
			}
		}

		protected override GraphicsPath CreateShape()
		{
			Rectangle shaft = Shaft;
			int halfHead = (int)(15 * Scale);
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(new[]
			{
				Position,
				new Point(Position.X - halfHead, shaft.Bottom),
				new Point(shaft.Left, shaft.Bottom),
				new Point(shaft.Left, shaft.Top),
				new Point(shaft.Right, shaft.Top),
				new Point(shaft.Right, shaft.Bottom),
				new Point(Position.X + halfHead, shaft.Bottom),
			});
			return path;
		}

		protected override void PaintShape(Graphics g, SolidBrush brush, Pen pen)
		{
			using(GraphicsPath path = CreateShape())
			using(SolidBrush fill = new SolidBrush(BackgroundColor))
			{
				g.FillPath(fill, path);
				g.DrawPath(pen, path);
			}
			// the text reads along the shaft, not across it
			Rectangle shaft = Shaft;
			GraphicsState state = g.Save();
			g.TranslateTransform(shaft.Left + shaft.Width / 2f, shaft.Top + shaft.Height / 2f);
			g.RotateTransform(-90);
			DrawCenteredText(g, brush, new Rectangle(-shaft.Height / 2, -shaft.Width / 2, shaft.Height, shaft.Width));
			g.Restore(state);
		}
	}
}
