using System.Configuration;

namespace Branevik.Lib.Util
{
	/// <summary>
	/// Values every program of the maker shares: the oldest host version it runs with, and the
	/// vendor texts from the program's own .config file (appSettings).
	/// </summary>
	public class AppVariablesBase
	{
		public readonly float MinTraVersion;
		public readonly VendorInfo VendorInfo;

		/// <param name="productYear">The product's model year; the texts come from the .config.</param>
		/// <param name="minTraVersion">The oldest host version the program runs with.</param>
		public AppVariablesBase(string productYear, float minTraVersion)
		{
			MinTraVersion = minTraVersion;
			// The .config of the program's own assembly, also when another process loads it.
			Configuration config = ConfigurationManager.OpenExeConfiguration(GetType().Assembly.Location);
			VendorInfo = new VendorInfo(config.AppSettings.Settings);
		}
	}

	public class VendorInfo
	{
		public readonly string ProductName;
		public readonly string CompanyName;
		public readonly string CompanySalesPhone;
		public readonly string TraProductName;

		public VendorInfo(KeyValueConfigurationCollection settings)
		{
			ProductName = Read(settings, "ProductName");
			CompanyName = Read(settings, "CompanyName");
			CompanySalesPhone = Read(settings, "CompanySalesPhone");
			TraProductName = Read(settings, "TraProductName");
		}

		private static string Read(KeyValueConfigurationCollection settings, string key)
		{
			KeyValueConfigurationElement element = settings[key];
			return element == null ? string.Empty : element.Value;
		}
	}
}
