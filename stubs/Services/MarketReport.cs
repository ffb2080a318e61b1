// Stand-in for the maker's 1004MC web service (not the real one): the market conditions figures,
// computed from the uploaded CSV files, whose layout the README gives.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Branevik.StandIn.Services
{
	public class MarketReport
	{
		private class Listing
		{
			public string Status;
			public int ListPrice;
			public int SalePrice;
			public DateTime ListDate;
			public DateTime? SaleDate;
			public int DaysOnMarket;
		}

		/// <summary>
		/// One of the three periods before the analysis date: after Start, up to and with End.
		/// </summary>
		private class Period
		{
			public DateTime Start;
			public DateTime End;
			public int Months;
			public string Name;
			public List<Listing> Sold;
			public List<Listing> Active;

			public double Absorption
			{
				get { return Math.Round((double)Sold.Count / Months, 2); }
			}

			public double MonthsOfSupply
			{
				get { return Sold.Count == 0 ? 0 : Math.Round(Active.Count / ((double)Sold.Count / Months), 2); }
			}
		}

		private readonly XNamespace ns;
		private readonly DateTime analysisDate;
		private readonly bool pendingAsSold;

		public MarketReport(XNamespace ns, DateTime analysisDate, bool pendingAsSold)
		{
			this.ns = ns;
			this.analysisDate = analysisDate;
			this.pendingAsSold = pendingAsSold;
		}

		private XElement X(string name, params object[] content)
		{
			return new XElement(ns + name, content);
		}

		public IEnumerable<XElement> Create(string marketBase64, string condoBase64)
		{
			List<Listing> market = Parse(marketBase64, "market");
			Period[] periods = Periods(market);
			List<Listing> sales = periods.SelectMany(p => p.Sold).ToList();
			List<Listing> listings = periods[0].Active;
			string trend = Trend(periods[2].MonthsOfSupply, periods[0].MonthsOfSupply);
			string summary = string.Format(CultureInfo.InvariantCulture,
				"{0} sales in the 12 months before {1:yyyy-MM-dd}, {2} active listings. Months of supply went from {3} (months 7-12) to {4} (months 1-3) and the median sale price from {5} to {6}: the market is {7}.",
				sales.Count, analysisDate, listings.Count, periods[2].MonthsOfSupply, periods[0].MonthsOfSupply,
				Median(periods[2].Sold.Select(l => (double)l.SalePrice)), Median(periods[0].Sold.Select(l => (double)l.SalePrice)), trend);

			yield return X("UrarResults",
				X("Extra_Comments", X("summary_1004mc", Base64(summary))),
				X("Urar1004_Data",
					CountHighLow("listings", listings.Select(l => l.ListPrice)),
					CountHighLow("sales", sales.Select(l => l.SalePrice))));
			yield return X("MarketResults",
				Inventory(periods),
				X("MedianSales", periods.Select(p => X(p.Name,
					X("sale_prices", Number(Median(p.Sold.Select(l => (double)l.SalePrice)))),
					X("real_doms", Number(Median(p.Sold.Select(l => (double)l.DaysOnMarket)))),
					X("list_prices", (int)Median(p.Active.Select(l => (double)l.ListPrice))),
					X("listing_days", Number(Median(p.Active.Select(l => (p.End - l.ListDate).TotalDays)))),
					X("ratios", Number(Median(p.Sold.Select(l => (double)l.SalePrice / l.ListPrice))))))));
			if(!string.IsNullOrEmpty(condoBase64))
			{
				yield return X("CondoResults", Inventory(Periods(Parse(condoBase64, "condominium"))));
			}
			yield return X("Graphs",
				Graph("Total Sales", periods, p => p.Sold.Count),
				Graph("Absorption Rate", periods, p => p.Absorption),
				Graph("Active Listings", periods, p => p.Active.Count),
				Graph("Months of Supply", periods, p => p.MonthsOfSupply),
				Graph("Median Sale Price", periods, p => Median(p.Sold.Select(l => (double)l.SalePrice))));
		}

		private XElement Inventory(Period[] periods)
		{
			return X("InventoryAnalysis", periods.Select(p => X(p.Name,
				X("sold", p.Sold.Count), X("absorption_rate", Number(p.Absorption)),
				X("active", p.Active.Count), X("months_of_supply", Number(p.MonthsOfSupply)))));
		}

		private XElement CountHighLow(string name, IEnumerable<int> prices)
		{
			List<int> list = prices.ToList();
			return X(name, X("count", list.Count), X("high", list.Count == 0 ? 0 : list.Max()), X("low", list.Count == 0 ? 0 : list.Min()));
		}

		private Period[] Periods(List<Listing> listings)
		{
			Period[] periods =
			{
				new Period { Name = "Months1To3", End = analysisDate, Start = analysisDate.AddMonths(-3), Months = 3 },
				new Period { Name = "Months4To6", End = analysisDate.AddMonths(-3), Start = analysisDate.AddMonths(-6), Months = 3 },
				new Period { Name = "Months7To12", End = analysisDate.AddMonths(-6), Start = analysisDate.AddMonths(-12), Months = 6 },
			};
			foreach(Period p in periods)
			{
				p.Sold = listings.Where(l => IsSale(l) && l.SaleDate > p.Start && l.SaleDate <= p.End).ToList();
				// on the market at the period's end: listed by then and not yet sold
				p.Active = listings.Where(l => l.ListDate <= p.End && !(IsSale(l) && l.SaleDate <= p.End)).ToList();
			}
			return periods;
		}

		private bool IsSale(Listing l)
		{
			return l.SaleDate != null && (l.Status == "sold" || (pendingAsSold && l.Status == "pending"));
		}

		/// <summary>
		/// A header line naming the columns Status, ListPrice, SalePrice, ListDate, SaleDate and
		/// DaysOnMarket (any order), then a listing a line. Status is Sold, Pending or Active; other
		/// statuses are left out. Dates are yyyy-MM-dd; a pending sale's SaleDate is its contract date.
		/// </summary>
		private static List<Listing> Parse(string base64, string what)
		{
			string[] lines = Encoding.ASCII.GetString(Convert.FromBase64String(base64 ?? ""))
				.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if(lines.Length == 0) throw new FormatException("The " + what + " file is empty.");
			List<string> header = lines[0].Split(',').Select(h => h.Trim().ToLowerInvariant()).ToList();
			Func<string[], string, string> cell = (f, name) =>
			{
				int i = header.IndexOf(name.ToLowerInvariant());
				if(i < 0) throw new FormatException("The " + what + " file has no column " + name + ".");
				return i < f.Length ? f[i].Trim() : "";
			};
			List<Listing> listings = new List<Listing>();
			for(int n = 1; n < lines.Length; n++)
			{
				string[] f = lines[n].Split(',');
				try
				{
					Listing l = new Listing();
					l.Status = cell(f, "Status").ToLowerInvariant();
					if(l.Status != "sold" && l.Status != "pending" && l.Status != "active") continue;
					l.ListPrice = int.Parse(cell(f, "ListPrice"), CultureInfo.InvariantCulture);
					string sale = cell(f, "SalePrice");
					l.SalePrice = sale.Length == 0 ? 0 : int.Parse(sale, CultureInfo.InvariantCulture);
					l.ListDate = DateTime.ParseExact(cell(f, "ListDate"), "yyyy-MM-dd", CultureInfo.InvariantCulture);
					string saleDate = cell(f, "SaleDate");
					l.SaleDate = saleDate.Length == 0 ? (DateTime?)null : DateTime.ParseExact(saleDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
					string dom = cell(f, "DaysOnMarket");
					l.DaysOnMarket = dom.Length == 0 ? 0 : int.Parse(dom, CultureInfo.InvariantCulture);
					listings.Add(l);
				}
				catch(FormatException e)
				{
					throw new FormatException(string.Format("Line {0} of the {1} file: {2}", n + 1, what, e.Message));
				}
			}
			return listings;
		}

		private static double Median(IEnumerable<double> values)
		{
			List<double> sorted = values.OrderBy(v => v).ToList();
			if(sorted.Count == 0) return 0;
			int mid = sorted.Count / 2;
			return Math.Round(sorted.Count % 2 == 1 ? sorted[mid] : (sorted[mid - 1] + sorted[mid]) / 2, 2);
		}

		private static string Trend(double supplyBefore, double supplyNow)
		{
			if(supplyNow < supplyBefore * 0.9) return "increasing";
			if(supplyNow > supplyBefore * 1.1) return "declining";
			return "stable";
		}

		private static string Number(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		private static string Base64(string text)
		{
			return Convert.ToBase64String(Encoding.ASCII.GetBytes(text));
		}

		/// <summary>
		/// A bar chart of the three periods, oldest first, as a base64 JPEG, with its figures as the
		/// comments.
		/// </summary>
		private XElement Graph(string title, Period[] periods, Func<Period, double> figure)
		{
			Period[] ordered = periods.Reverse().ToArray();
			double[] values = ordered.Select(figure).ToArray();
			string comments = string.Join("; ", ordered.Select((p, i) =>
				string.Format(CultureInfo.InvariantCulture, "{0}: {1}", p.Name.Replace("Months", "months ").Replace("To", "-"), values[i])));
			byte[] jpeg;
			using(Bitmap chart = new Bitmap(360, 220))
			using(Graphics g = Graphics.FromImage(chart))
			using(Font font = new Font(FontFamily.GenericSansSerif, 9f))
			using(MemoryStream stream = new MemoryStream())
			{
				g.Clear(Color.White);
				g.DrawString(title, font, Brushes.Black, 8, 6);
				double max = Math.Max(values.Max(), 1e-9);
				for(int i = 0; i < values.Length; i++)
				{
					int height = (int)(150 * values[i] / max);
					g.FillRectangle(Brushes.SteelBlue, 40 + i * 110, 190 - height, 70, height);
					g.DrawString(values[i].ToString(CultureInfo.InvariantCulture), font, Brushes.Black, 40 + i * 110, 172 - height);
					g.DrawString(ordered[i].Name, font, Brushes.Black, 30 + i * 110, 196);
				}
				chart.Save(stream, ImageFormat.Jpeg);
				jpeg = stream.ToArray();
			}
			return X("clsGraphArrayItem", X("title", title), X("comments", Base64(comments)), X("chart", Convert.ToBase64String(jpeg)));
		}
	}
}
