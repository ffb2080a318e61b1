// Stand-in for the maker's 1004MC web service (not the real one): the MLS directory from
// mls-directory.csv, and a market conditions report computed from the uploaded CSV files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Branevik.StandIn.Services
{
	public class Mc1004Service
	{
		public readonly XNamespace Namespace = "http://1004mc.branevik.com/";
		private readonly Accounts accounts;
		private readonly List<string[]> directory = new List<string[]>();

		public Mc1004Service(Accounts accounts, string directoryFile)
		{
			this.accounts = accounts;
			foreach(string line in File.ReadAllLines(directoryFile))
			{
				if(line.Trim().Length == 0 || line.StartsWith("#")) continue;
				string[] f = line.Split(',');
				directory.Add(new[] { f[0].Trim(), f[1].Trim(), f[2].Trim(), f.Length > 3 ? f[3].Trim() : "" });
			}
		}

		private XElement X(string name, params object[] content)
		{
			return new XElement(Namespace + name, content);
		}

		public IEnumerable<XElement> Invoke(string operation, Dictionary<string, string> args)
		{
			lock(accounts)
			{
				Account account = accounts.Find(Arg(args, "userName"), Arg(args, "sha1Password"));
				string error = account == null ? "Invalid user name or password."
					: account.Expired ? string.Format("Your account expired on {0:d}.", account.ExpireDate)
					: null;
				List<XElement> result = new List<XElement>();
				switch(operation)
				{
					case "GetMlsDirectoryStatesListing":
						if(error == null)
						{
							result.Add(X("MlsStates", directory.Select(d => d[0]).Distinct().OrderBy(s => s).Select(s => X("string", s))));
						}
						break;
					case "GetMlsDirectoryListing":
						if(error == null)
						{
							string state = Arg(args, "state");
							result.Add(X("MlsDirectory", directory.Where(d => d[0] == state).Select(d =>
								X("clsMlsDirectoryArrayItem", X("state", d[0]), X("mls_full_name", d[1]), X("mls_name", d[2]), X("comments", d[3])))));
						}
						break;
					case "CreateMarketConditionReport":
						if(error == null && account.Remaining <= 0)
						{
							error = "Your account has no lookups remaining.";
						}
						if(error == null)
						{
							string mls = Arg(args, "mcLookupMlsName");
							if(mls != "verify" && !directory.Any(d => d[2] == mls))
							{
								throw new ArgumentException("Unknown MLS provider: " + mls);
							}
							MarketReport report = new MarketReport(Namespace,
								XmlConvert.ToDateTime(Arg(args, "mcLookupDateOfAnalysis"), XmlDateTimeSerializationMode.Unspecified).Date,
								XmlConvert.ToBoolean(Arg(args, "mcLookupPendingSaleFlag")));
							result.AddRange(report.Create(Arg(args, "base64MlsRawData"), Arg(args, "base64MlsCondoRawData")));
							account.Remaining--;
						}
						break;
					default:
						throw new ArgumentException("Unknown operation: " + operation);
				}
				result.Insert(0, X("Login",
					X("LookupsRemaining", account == null ? 0 : account.Remaining),
					X("ExpireDate", XmlConvert.ToString(account == null ? DateTime.MinValue : account.ExpireDate, XmlDateTimeSerializationMode.Unspecified)),
					error == null ? null : X("ErrorMessage", error)));
				return result;
			}
		}

		private static string Arg(Dictionary<string, string> args, string name)
		{
			string value;
			return args.TryGetValue(name, out value) ? value : null;
		}
	}
}
