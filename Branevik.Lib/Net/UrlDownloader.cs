using System.IO;
using System.Net;

namespace Branevik.Lib.Net
{
	/// <summary>
	/// Fetches the bytes at an address through the given proxy (none when null).
	/// </summary>
	public class UrlDownloader
	{
		/// <param name="timeOut">Milliseconds the request may take.</param>
		public byte[] Download(string url, IWebProxy proxy, int timeOut)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Timeout = timeOut;
			request.ReadWriteTimeout = timeOut;
			if(proxy != null) request.Proxy = proxy;
			using(WebResponse response = request.GetResponse())
			using(Stream stream = response.GetResponseStream())
			using(MemoryStream bytes = new MemoryStream())
			{
				stream.CopyTo(bytes);
				return bytes.ToArray();
			}
		}
	}
}
