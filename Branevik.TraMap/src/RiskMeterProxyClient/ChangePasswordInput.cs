/*
 * Sends the new password hash to the service along with the config's user id and password, and
 * returns the service's reply wrapped as a LoginResult.
 */
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
	/// <summary>
	/// Changes the password of the config's account to the new password's hash.
	/// </summary>
	public sealed class ChangePasswordInput
	{
		private readonly RiskMeterProxyClientConfig rmConfig;
		private readonly string newPasswordHash;

		public LoginResult ChangePassword()
		{
			// The using block disposes the service once the reply is wrapped, or if the call
			// throws.
			using (Service myService = WebServiceCreator.CreateService(rmConfig))
			{
				LoginResultProxy loginResultProxy = myService.ChangePassword(rmConfig.UserId, rmConfig.Password, newPasswordHash);
				return new LoginResult(loginResultProxy);
			}
		}

		public ChangePasswordInput(RiskMeterProxyClientConfig rmConfig, string newPasswordHash)
		{
			this.rmConfig = rmConfig;
			this.newPasswordHash = newPasswordHash;
		}
	}
}
