/*
 * Builds the login result from the proxy wrapper, then keeps the RiskMeter result only if the
 * login check passes and maps remain or the call is an update.
 */
using Branevik.TraMap.WebService;
using System.IO.Compression;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	public sealed class RiskMeterResultWrapper : AbstractResultWrapperBase
	{
		public readonly RiskMeterResult RmResult;

		public RiskMeterResultWrapper(RiskMeterResultProxyWrapper resultProxyWrapper, bool isUpdate) : base(new LoginResult(resultProxyWrapper.Login))
		{
			if (CheckLoginResult() && (Login.MapsRemainingAtLogin > 0 || isUpdate))
			{
					this.RmResult = new RiskMeterResult(resultProxyWrapper.RmResult);
			} 
			else
			{
				// Callers must treat a null RmResult as no result.
				this.RmResult = null;
			}
		}
	}
}
