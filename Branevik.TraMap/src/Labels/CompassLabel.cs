/*
 * Paints a fixed compass rose over the map: a white disc sized by the label's scale. A red
 * half-needle points up and a half-needle in the given brush points down. The disc is also the
 * outline used for hit tests and repaint regions.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// A compass rose centred on Position whose needle points north (up the map). It cannot be
	/// selected or edited.
	/// </summary>
	public class CompassLabel : AbstractLabel
	{
		public CompassLabel(float scale) : base(scale)
		{
		}

		public override bool SupportsSelection
		{
			// False here, together with the null editor, means the rose can be neither selected
			// nor edited.
			get { return false; }
		}

		private int Radius
		{
			// At scale 1 the radius is 60 pixels, and at 2.5 it is 150. The cast truncates, so
			// 1.01 still gives 60.
			get { return (int)(60 * Scale); }
		}

		protected override GraphicsPath CreateShape()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(Position.X - Radius, Position.Y - Radius, 2 * Radius, 2 * Radius);
			return path;
		}

		protected override void PaintShape(Graphics g, SolidBrush brush, Pen pen)
		{
			int r = Radius;
			Rectangle circle = new Rectangle(Position.X - r, Position.Y - r, 2 * r, 2 * r);
			g.FillEllipse(Brushes.White, circle);
			g.DrawEllipse(pen, circle);
			// The needle tips stop 2 pixels inside the rim so they leave the outline showing.
			Point north = new Point(Position.X, Position.Y - r + 2);
			Point south = new Point(Position.X, Position.Y + r - 2);
			// Both triangles share a base of 2r/3 across the centre; for r = 60, half is 20.
			int half = r / 3;
			g.FillPolygon(Brushes.Red, new[] { north, new Point(Position.X - half, Position.Y), new Point(Position.X + half, Position.Y) });
			g.FillPolygon(brush, new[] { south, new Point(Position.X - half, Position.Y), new Point(Position.X + half, Position.Y) });
			// The N keeps a 7-point font whatever the scale.
			using(Font font = new Font(FontFamily.GenericSansSerif, 7f, FontStyle.Bold))
			{
				g.DrawString("N", font, brush, Position.X + half, Position.Y - r);
			}
		}

		public override Control CreateEditor()
		{
			return null;
		}
	}
}
