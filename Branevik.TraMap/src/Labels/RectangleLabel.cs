using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// Where a rectangle label's text sits: None keeps it inside the rectangle.
	/// </summary>
	public enum RectangleLabelPosition
	{
		None
	}

	/// <summary>
	/// A rectangle centred on Position with its text inside; it widens for a longer text.
	/// </summary>
	public class RectangleLabel : AbstractTextLabel
	{
		private readonly int width;
		private readonly RectangleLabelPosition textPosition;

		public RectangleLabel(int width, RectangleLabelPosition textPosition) : base(1.0f)
		{
			this.width = width;
			this.textPosition = textPosition;
		}

		protected override Point ThumbnailPosition
		{
			get { return new Point(25, 12); }
		}

		private Rectangle Bounds
		{
			get
			{
				Size text = MeasureText(Text);
				int w = Math.Max(width, text.Width + 10);
				int h = text.Height + 8;
				return new Rectangle(Position.X - w / 2, Position.Y - h / 2, w, h);
			}
		}

		protected override GraphicsPath CreateShape()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(Bounds);
			return path;
		}
	}
}
