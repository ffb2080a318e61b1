using System.Drawing;
using System.IO;

using Branevik.Lib.Net;
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	/// <summary>
	/// The flood map the service drew: the image at the map's address, fetched once through the
	/// config's proxy and time-out.
	/// </summary>
	public sealed class RiskMeterMap
	{
		public readonly Image MapImage;

		public RiskMeterMap(RiskMeterProxyClientConfig rmConfig, UrlDownloader downloader, RiskMeterMapProxy mapProxy)
		{
			byte[] bytes = downloader.Download(mapProxy.MapUrl, rmConfig.Proxy, rmConfig.TimeOut);
			// A Bitmap read from a stream needs the stream for its life, so it is copied out.
			using(MemoryStream stream = new MemoryStream(bytes))
			using(Image image = Image.FromStream(stream))
			{
				MapImage = new Bitmap(image);
			}
		}
	}
}
