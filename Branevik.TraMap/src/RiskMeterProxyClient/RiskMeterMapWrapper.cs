/*
 * Bundles the login outcome with a RiskMeter result and the map built from it, handing the login
 * to the base wrapper so all three travel together.
 */
using System.Text;
using System.Xml.Serialization;
using Branevik.TraMap.WebService;
using Branevik.Lib.Net;

using Encoding = System.Text.Encoding;

using System.IO.Compression;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	public sealed class RiskMeterMapWrapper : AbstractResultWrapperBase
	{
		public readonly RiskMeterResult  RmResult;
		public readonly RiskMeterMap     RmMap;

		public RiskMeterMapWrapper(LoginResult login, RiskMeterResult rmResult, RiskMeterMap rmMap) : base(login)
		{
			this.RmResult = rmResult;
			this.RmMap = rmMap;
		}
	}
}
