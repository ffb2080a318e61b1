/*
 * Creates a Service set up from the client config; if any setup step throws, the half-built
 * service is disposed before the exception is rethrown.
 */
using System;
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	public static class WebServiceCreator
	{
		public static Service CreateService(RiskMeterProxyClientConfig rmConfig)
		{
			Service s = null;
			try
			{
				s = new Service();
				s.Timeout = rmConfig.TimeOut;
				string url = rmConfig.ServiceUrl.Trim();
				// A blank or whitespace-only URL keeps the service's default endpoint.
				if (url.Length > 0)
				{
					s.Url = rmConfig.ServiceUrl;
				}
				s.Proxy = rmConfig.Proxy;
				return s;
			}
			catch (Exception)
			{
				if (s != null)
				{
					s.Dispose();
				}
				throw;
			}
		}
	}
}
