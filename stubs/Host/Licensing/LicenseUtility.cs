// Stand-in for the maker's licence check (not the real one): it always refuses. No key exists.
namespace Branevik.Lib.Licensing
{
	public class LicenseUtility
	{
		public bool ValidateLicenseFile()
		{
			return false;
		}

		public string GetCustomerId()
		{
			return null;
		}

		public string GetPasswordHash()
		{
			return null;
		}
	}
}
