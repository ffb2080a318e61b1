using System;
using System.Drawing;

namespace Branevik.Lib.Util
{
	public static class MathUtility
	{
		/// <summary>
		/// Seconds since 1970-01-01 UTC, returned as a UTC time.
		/// </summary>
		public static DateTime ParseUnixTimeStamp(long seconds)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds);
		}

		/// <summary>
		/// True for a non-empty text made of the digits 0-9 only.
		/// </summary>
		public static bool IsPositiveNumeric(string text)
		{
			if(string.IsNullOrEmpty(text)) return false;
			foreach(char c in text)
			{
				if(c < '0' || c > '9') return false;
			}
			return true;
		}

		/// <summary>
		/// The angle in degrees (0 to 180) between the rays from vertex to a and from vertex to b.
		/// </summary>
		public static double GetAngle(Point vertex, Point a, Point b)
		{
			double ax = a.X - vertex.X, ay = a.Y - vertex.Y;
			double bx = b.X - vertex.X, by = b.Y - vertex.Y;
			double lengths = Math.Sqrt(ax * ax + ay * ay) * Math.Sqrt(bx * bx + by * by);
			if(lengths == 0) return 0;
			double cos = Math.Max(-1.0, Math.Min(1.0, (ax * bx + ay * by) / lengths));
			return Math.Acos(cos) * 180.0 / Math.PI;
		}
	}
}
