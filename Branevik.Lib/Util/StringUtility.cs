using System.Security.Cryptography;
using System.Text;

namespace Branevik.Lib.Util
{
	public static class StringUtility
	{
		public static string ConvertNullToEmptyString(string value)
		{
			return value ?? string.Empty;
		}

		/// <summary>
		/// Lower-case hex of the SHA-1 over the UTF-8 bytes of the text.
		/// </summary>
		public static string SHA1HashString(string text)
		{
			using(SHA1 sha = SHA1.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
				StringBuilder hex = new StringBuilder(hash.Length * 2);
				foreach(byte b in hash)
				{
					hex.Append(b.ToString("x2"));
				}
				return hex.ToString();
			}
		}
	}
}
