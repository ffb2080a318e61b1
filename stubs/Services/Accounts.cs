// Stand-in for the maker's web services (not the real ones): the accounts of accounts.csv.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Branevik.StandIn.Services
{
	public class Account
	{
		public string User;
		public string PasswordSha1;
		public int Remaining;
		public DateTime ExpireDate;

		public bool Expired
		{
			get { return ExpireDate < DateTime.UtcNow; }
		}
	}

	/// <summary>
	/// The accounts of one service; each service counts its own lookups or maps.
	/// </summary>
	public class Accounts
	{
		private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

		public Accounts(string file)
		{
			foreach(string line in File.ReadAllLines(file))
			{
				if(line.Trim().Length == 0 || line.StartsWith("#")) continue;
				string[] f = line.Split(',');
				Account account = new Account();
				account.User = f[0].Trim();
				account.PasswordSha1 = f[1].Trim().ToLowerInvariant();
				account.Remaining = int.Parse(f[2]);
				string expiry = f[3].Trim();
				account.ExpireDate = expiry.StartsWith("+")
					? DateTime.UtcNow.Date.AddDays(int.Parse(expiry.Substring(1)))
					: DateTime.ParseExact(expiry, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
				accounts[account.User] = account;
			}
		}

		/// <summary>
		/// The account when the password is its SHA-1 or hashes to it; otherwise null.
		/// </summary>
		public Account Find(string user, string password)
		{
			Account account;
			if(user == null || password == null || !accounts.TryGetValue(user, out account)) return null;
			if(password.ToLowerInvariant() == account.PasswordSha1 || Sha1(password) == account.PasswordSha1) return account;
			return null;
		}

		public static string Sha1(string text)
		{
			using(SHA1 sha = SHA1.Create())
			{
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
			}
		}
	}
}
