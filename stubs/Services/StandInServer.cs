// Stand-in for the maker's web services (not the real ones): one HTTP listener on 127.0.0.1 that
// answers SOAP 1.1 (document/literal, wrapped) for both services and serves the map images.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Branevik.StandIn.Services
{
	/// <summary>
	/// Every request, the map images and unknown paths included, waits Delay milliseconds before it
	/// is answered.
	/// </summary>
	public class StandInServer : IDisposable
	{
		private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private readonly HttpListener listener = new HttpListener();
		private readonly Mc1004Service mc1004;
		private readonly RiskMeterService riskMeter;
		public readonly int Port;

		/// <summary>
		/// How long each answer waits, in milliseconds, so that a caller can act while a call runs.
		/// </summary>
		public int Delay;

		public string BaseUrl
		{
			get { return string.Format("http://127.0.0.1:{0}/", Port); }
		}

		/// <summary>
		/// Port 0 takes a free one.
		/// </summary>
		public StandInServer(int port, string dataDir)
		{
			Port = port != 0 ? port : FreePort();
			mc1004 = new Mc1004Service(new Accounts(Path.Combine(dataDir, "accounts.csv")), Path.Combine(dataDir, "mls-directory.csv"));
			riskMeter = new RiskMeterService(new Accounts(Path.Combine(dataDir, "accounts.csv")), dataDir, () => BaseUrl);
			listener.Prefixes.Add(BaseUrl);
			listener.Start();
			Thread loop = new Thread(Listen);
			loop.IsBackground = true;
			loop.Start();
		}

		private static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		private void Listen()
		{
			while(listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch(Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
			try
			{
				Thread.Sleep(Delay);
				byte[] map = path.StartsWith("/maps/") ? riskMeter.GetMap(Path.GetFileNameWithoutExtension(path)) : null;
				if(path == "/1004mc/service.asmx") Answer(context, mc1004.Namespace, mc1004.Invoke);
				else if(path == "/riskmeter/service.asmx") Answer(context, riskMeter.Namespace, riskMeter.Invoke);
				else if(map != null) Send(context, 200, "image/png", map);
				else Send(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
			catch(Exception e)
			{
				XElement fault = new XElement(soap + "Fault",
					new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message));
				Send(context, 500, "text/xml; charset=utf-8", Envelope(fault));
			}
		}

		/// <summary>
		/// Reads the operation and its arguments from the request's body and answers with
		/// OperationResponse/OperationResult holding what the service returns.
		/// </summary>
		private void Answer(HttpListenerContext context, XNamespace ns, Func<string, Dictionary<string, string>, IEnumerable<XElement>> invoke)
		{
			XDocument request = XDocument.Load(context.Request.InputStream);
			XElement call = request.Root.Element(soap + "Body").Elements().First();
			string operation = call.Name.LocalName;
			Dictionary<string, string> args = call.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
			IEnumerable<XElement> result = invoke(operation, args);
			XElement response = new XElement(ns + (operation + "Response"), new XElement(ns + (operation + "Result"), result));
			Send(context, 200, "text/xml; charset=utf-8", Envelope(response));
		}

		private static byte[] Envelope(XElement content)
		{
			XDocument document = new XDocument(new XElement(soap + "Envelope",
				new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", content)));
			return Encoding.UTF8.GetBytes(document.Declaration + document.ToString(SaveOptions.DisableFormatting));
		}

		private static void Send(HttpListenerContext context, int status, string type, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
