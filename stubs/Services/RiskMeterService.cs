// Stand-in for the maker's RiskMeter web service (not the real one): logins, geocoding against
// addresses.csv, the flood test from the area of flood-zones.csv that holds the point, and a map
// drawn around the point, served over HTTP.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Branevik.StandIn.Services
{
	public class RiskMeterService
	{
		public readonly XNamespace Namespace = "http://riskmeter.branevik.com/";
		private readonly Accounts accounts;
		private readonly List<string[]> addresses;
		private readonly List<string[]> zones;
		private readonly Func<string> baseUrl;
		private readonly ConcurrentDictionary<string, byte[]> maps = new ConcurrentDictionary<string, byte[]>();

		public RiskMeterService(Accounts accounts, string dataDir, Func<string> baseUrl)
		{
			this.accounts = accounts;
			this.baseUrl = baseUrl;
			addresses = Read(Path.Combine(dataDir, "addresses.csv"));
			zones = Read(Path.Combine(dataDir, "flood-zones.csv"));
		}

		private static List<string[]> Read(string file)
		{
			return File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
				.Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).ToList();
		}

		private static double Number(string text)
		{
			return double.Parse(text, CultureInfo.InvariantCulture);
		}

		private XElement X(string name, params object[] content)
		{
			return new XElement(Namespace + name, content);
		}

		/// <summary>
		/// The map image drawn for a lookup, or null.
		/// </summary>
		public byte[] GetMap(string id)
		{
			byte[] png;
			return maps.TryGetValue(id, out png) ? png : null;
		}

		public IEnumerable<XElement> Invoke(string operation, Dictionary<string, string> args)
		{
			Func<string, string> arg = name => { string v; return args.TryGetValue(name, out v) ? v : ""; };
			lock(accounts)
			{
				Account account = accounts.Find(arg("userName"), arg("password"));
				bool usable = account != null && !account.Expired;
				int before = account == null ? 0 : account.Remaining;
				List<XElement> result = new List<XElement>();
				switch(operation)
				{
					case "Login":
						break;
					case "ChangePassword":
						if(usable) account.PasswordSha1 = arg("newPassword").ToLowerInvariant();
						break;
					case "Geocode":
						if(usable && before > 0) result.Add(Geocode(arg("street"), arg("city"), arg("state"), arg("zip")));
						break;
					case "AskRiskMeter":
						if(usable && before > 0)
						{
							account.Remaining--;
							result.Add(AskRiskMeter(XmlConvert.ToDouble(arg("lon")), XmlConvert.ToDouble(arg("lat")),
								XmlConvert.ToInt32(arg("mapWidth")), XmlConvert.ToInt32(arg("mapHeight")), XmlConvert.ToDouble(arg("zoom"))));
						}
						break;
					default:
						throw new ArgumentException("Unknown operation: " + operation);
				}
				XElement login = LoginResult(account, before);
				if(operation == "Login" || operation == "ChangePassword") return login.Elements();
				result.Insert(0, login);
				return result;
			}
		}

		private XElement LoginResult(Account account, int before)
		{
			return X("Login",
				X("LoginIsValid", XmlConvert.ToString(account != null)),
				X("MapsRemainingAtLogin", before),
				X("MapsRemainingAfterOp", account == null ? 0 : account.Remaining),
				X("Expired", XmlConvert.ToString(account != null && account.Expired)),
				X("ExpireDate", account == null ? "0001-01-01T00:00:00" : XmlConvert.ToString(account.ExpireDate, XmlDateTimeSerializationMode.Utc)));
		}

		/// <summary>
		/// Addresses whose street is the one asked (S5) or begins with it (S3), in the asked zip
		/// or city and state; else, when only the zip is known, its first address as a zip-level
		/// match (Z1); else none.
		/// </summary>
		private XElement Geocode(string street, string city, string state, string zip)
		{
			Func<string, string, bool> same = (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
			List<XElement> candidates = new List<XElement>();
			foreach(string[] a in addresses)
			{
				bool place = same(a[3], zip) || (same(a[1], city) && same(a[2], state));
				if(!place || street.Length == 0) continue;
				if(same(a[0], street)) candidates.Add(Candidate(a, "S5", a[0]));
				else if(a[0].StartsWith(street + " ", StringComparison.OrdinalIgnoreCase)) candidates.Add(Candidate(a, "S3", a[0]));
			}
			if(candidates.Count == 0)
			{
				string[] inZip = addresses.FirstOrDefault(a => same(a[3], zip));
				if(inZip != null) candidates.Add(Candidate(inZip, "Z1", ""));
			}
			return X("GeoResult", X("LocationName", string.Join(" ", street, city, state, zip)), X("Candidates", candidates));
		}

		private XElement Candidate(string[] a, string geoCode, string street)
		{
			return X("RiskMeterCandidateProxy",
				X("Street", street), X("City", a[1]), X("State", a[2]), X("Zip", a[3]), X("Plus4", street.Length > 0 ? a[4] : ""),
				X("Lon", a[5]), X("Lat", a[6]), X("GeoCode", geoCode), X("Firm", ""),
				X("CensusBlockId", street.Length > 0 ? a[7] : ""), X("Precision", geoCode == "Z1" ? "zip" : "street"), X("Name", ""));
		}

		private XElement AskRiskMeter(double lon, double lat, int width, int height, double zoom)
		{
			string[] area = zones.FirstOrDefault(z => Number(z[0]) <= lon && lon <= Number(z[2]) && Number(z[1]) <= lat && lat <= Number(z[3]));
			XElement floodTest = area == null
				? X("FloodTest", X("CdErrors", "No flood data covers this location."))
				: X("FloodTest", X("Zone", area[4]), X("Sfha", area[5]), X("Nearby", area[6]), X("FzDdPhrase", "Zone " + area[4]),
					X("PanelNumber", area[7]), X("PanelDate", area[8]), X("MapNumber", area[9]), X("Community", area[10]),
					X("CommunityName", area[11]), X("Fips", area[12]), X("CensusTract", area[13]));
			string id = Guid.NewGuid().ToString("N");
			maps[id] = DrawMap(lon, lat, width, height, zoom);
			return X("RmResult", floodTest, X("RmMap", X("LocPtX", XmlConvert.ToString(lon)), X("LocPtY", XmlConvert.ToString(lat)),
				X("MapUrl", baseUrl() + "maps/" + id + ".png")));
		}

		/// <summary>
		/// The flood areas around the point, 0.02 degrees across at zoom 1, with the point marked.
		/// </summary>
		private byte[] DrawMap(double lon, double lat, int width, int height, double zoom)
		{
			double pixelsPerDegree = width / (0.02 / zoom);
			Func<double, double, PointF> toPixel = (x, y) => new PointF(
				(float)(width / 2.0 + (x - lon) * pixelsPerDegree), (float)(height / 2.0 - (y - lat) * pixelsPerDegree));
			using(Bitmap map = new Bitmap(width, height))
			using(Graphics g = Graphics.FromImage(map))
			using(Font font = new Font(FontFamily.GenericSansSerif, 9f))
			using(MemoryStream stream = new MemoryStream())
			{
				g.Clear(Color.FromArgb(236, 232, 220));
				foreach(string[] z in zones)
				{
					PointF nw = toPixel(Number(z[0]), Number(z[3]));
					PointF se = toPixel(Number(z[2]), Number(z[1]));
					RectangleF r = RectangleF.FromLTRB(nw.X, nw.Y, se.X, se.Y);
					using(Brush fill = new SolidBrush(z[5] == "In" ? Color.FromArgb(120, 70, 130, 220) : Color.FromArgb(60, 120, 120, 120)))
					{
						g.FillRectangle(fill, r);
					}
					g.DrawRectangle(Pens.SteelBlue, r.X, r.Y, r.Width, r.Height);
					g.DrawString("Zone " + z[4], font, Brushes.Navy, r.X + 4, r.Y + 4);
				}
				PointF p = toPixel(lon, lat);
				g.FillEllipse(Brushes.Red, p.X - 5, p.Y - 5, 10, 10);
				map.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}
	}
}
