/*
 * Turns the raw service result proxy into a client-side result, keeping its error text and map
 * proxy and wrapping any flood test; a map is built on demand from the stored map proxy.
 */
using System;
using Branevik.TraMap.WebService;
using Branevik.Lib.Net;
using Branevik.TraMap.RiskMeterProxyClient;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	public sealed class RiskMeterResult
	{
		public readonly RiskMeterMapProxy MapProxy;
		public readonly RiskMeterFloodTest FloodTest;
		public readonly string CdErrors;

        public override string ToString()
        {
			// A null FloodTest formats as an empty string, so the header still prints.
			string s = string.Format("{0}RiskMeterResultA{0}-------------------------------------{0}{1}", Environment.NewLine, FloodTest);
			return s;
		}

		public RiskMeterMap CreateRiskMeterMap(RiskMeterProxyClientConfig rmConfig, UrlDownloader downloader)
		{
            return new RiskMeterMap(rmConfig, downloader, MapProxy);
		}

		public bool HasErrors()
		{
			return CdErrors != null;
		}

        public RiskMeterResult(RiskMeterResultProxy resultProxy)
        {
			CdErrors = resultProxy.CdErrors;
			this.MapProxy = resultProxy.RmMap;
			if (resultProxy.FloodTest != null) {
				this.FloodTest = new RiskMeterFloodTest(resultProxy.FloodTest);
            }
		}
    }
}
