// Stand-in for the maker's web services (not the real ones): serves both on 127.0.0.1.
using System;
using System.IO;
using System.Threading;

namespace Branevik.StandIn.Services
{
	public static class Program
	{
		/// <summary>
		/// Services.exe [PORT]: serves until the process is ended.
		/// </summary>
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
			string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
			using(StandInServer server = new StandInServer(port, data))
			{
				Console.WriteLine("Service stand-ins at {0}", server.BaseUrl);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
