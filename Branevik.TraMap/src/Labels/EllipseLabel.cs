using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// An ellipse centred on Position with its text inside; it widens for a longer text.
	/// </summary>
	public class EllipseLabel : AbstractTextLabel
	{
		private readonly int width;
		private readonly int height;

		public EllipseLabel(int width, int height) : base(1.0f)
		{
			this.width = width;
			this.height = height;
		}

		protected override Point ThumbnailPosition
		{
			get { return new Point(27, 13); }
		}

		private Rectangle Bounds
		{
			get
			{
				Size text = MeasureText(Text);
				int w = Math.Max(width, text.Width + 16);
				int h = Math.Max(height, text.Height + 8);
				return new Rectangle(Position.X - w / 2, Position.Y - h / 2, w, h);
			}
		}

		protected override GraphicsPath CreateShape()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(Bounds);
			return path;
		}
	}
}
