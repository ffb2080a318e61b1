using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Branevik.TraMap.Labels
{
	/// <summary>
	/// The legend under the map: the flood figures in columns, with Position its top left corner.
	/// It cannot be selected or edited.
	/// </summary>
	public class RiskmeterFloodLegendLabel : AbstractLabel
	{
		private const int ColumnWidth = 240;
		private const int RowHeight = 14;
		private const int Padding = 4;

		private static readonly string[] Names =
		{
			"Community Name", "Community", "SFHA", "Within 250 ft", "Zone", "Map Number",
			"Panel", "Panel Date", "FIPS", "Census Tract", "Longitude", "Latitude"
		};

		private readonly int width;
		private readonly LegendFloodZoneData data;

		public RiskmeterFloodLegendLabel(int width, LegendFloodZoneData data) : base(1.0f)
		{
			this.width = width;
			this.data = data;
		}

		/// <summary>
		/// As many columns of ColumnWidth as the width holds (at least one), and as many rows as
		/// the twelve figures then need.
		/// </summary>
		public static int CalculateLegendHeight(int width)
		{
			int columns = Math.Max(1, width / ColumnWidth);
			int rows = (Names.Length + columns - 1) / columns;
			return rows * RowHeight + 2 * Padding;
		}

		public override bool SupportsSelection
		{
			get { return false; }
		}

		private Rectangle Bounds
		{
			get { return new Rectangle(Position.X, Position.Y, width, CalculateLegendHeight(width)); }
		}

		protected override GraphicsPath CreateShape()
		{
			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(Bounds);
			return path;
		}

		protected override void PaintShape(Graphics g, SolidBrush brush, Pen pen)
		{
			Rectangle bounds = Bounds;
			g.FillRectangle(Brushes.White, bounds);
			g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			int columns = Math.Max(1, width / ColumnWidth);
			int columnWidth = width / columns;
			using(Font font = new Font(FontFamily.GenericSansSerif, 7f))
			{
				for(int i = 0; i < Names.Length; i++)
				{
					string text = string.Format("{0}: {1}", Names[i], data == null ? "" : data.Values[i]);
					RectangleF cell = new RectangleF(bounds.X + Padding + (i % columns) * columnWidth,
						bounds.Y + Padding + (i / columns) * RowHeight, columnWidth - Padding, RowHeight);
					g.DrawString(text, font, brush, cell);
				}
			}
		}

		public override Control CreateEditor()
		{
			return null;
		}
	}
}
