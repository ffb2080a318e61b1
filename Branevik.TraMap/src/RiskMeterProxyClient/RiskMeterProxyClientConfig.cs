/*
 * Holds the read-only settings for reaching the RiskMeter web service: credentials, endpoint URL,
 * timeout and web proxy, of which CreateService reads the last three.
 */
using System.Net;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	public class RiskMeterProxyClientConfig
	{
		public readonly string UserId;
		public readonly string Password;
		public readonly string ServiceUrl;
		public readonly int TimeOut;
		public readonly IWebProxy Proxy;

		public RiskMeterProxyClientConfig(string userId, string password, string serviceUrl, int timeOut, IWebProxy proxy)
		{
			UserId = userId;
			Password = password;
			ServiceUrl = serviceUrl;
			TimeOut = timeOut;
			Proxy = proxy;
		}
	}
}
