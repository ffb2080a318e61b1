/*
 * Holds the login outcome, copied field by field from the service proxy: validity, map counts at
 * login and after the operation, expiry, and an error message.
 */
using System;

using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class LoginResult
    {
        #region Public members

        public readonly bool LoginIsValid;

        public readonly int MapsRemainingAtLogin;

        public readonly int MapsRemainingAfterOp;

        public readonly bool Expired ;

        public readonly DateTime ExpireDate ;

        public string ErrorMessage;
        #endregion

        /// <summary>
        /// True for any non-null message, including an empty one. CheckLoginResult in the wrapper
        /// base treats that as a failed login.
        /// </summary>
        public bool HasError
        {
            get { return (ErrorMessage != null); }
        }

        #region Constructors

        public LoginResult(LoginResultProxy resultProxy)
        {
            this.LoginIsValid = resultProxy.LoginIsValid;
            this.MapsRemainingAtLogin = resultProxy.MapsRemainingAtLogin;
            this.MapsRemainingAfterOp = resultProxy.MapsRemainingAfterOp;
            this.ErrorMessage = resultProxy.ErrorMessage;
            this.Expired = resultProxy.Expired ;
            this.ExpireDate = resultProxy.ExpireDate ;
        }
        #endregion
    }
}
