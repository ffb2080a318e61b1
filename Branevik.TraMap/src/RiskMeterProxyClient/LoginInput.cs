/*
 * Performs a bare login with the user id and password from the stored config and returns the
 * converted outcome. The service instance is created for each call and disposed after the result
 * is built.
 */
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class LoginInput
    {
        private readonly RiskMeterProxyClientConfig rmConfig;

        #region Public members

        /// <summary>
        /// No geocode or map request is made, so this only checks credentials and account state.
        /// </summary>
        public LoginResult DoLogin()
        {
            string loginName = rmConfig.UserId;
            string password = rmConfig.Password;

            //
            // make a login call
            //
            using (Service myService = WebServiceCreator.CreateService(rmConfig))
            {
                LoginResultProxy loginResultProxy = myService.Login(loginName, password);
                return new LoginResult(loginResultProxy);
            }
        }
        #endregion

        #region Constructors

        public LoginInput( RiskMeterProxyClientConfig rmConfig)
        {
            this.rmConfig = rmConfig ;
        }

        #endregion
    }
}
