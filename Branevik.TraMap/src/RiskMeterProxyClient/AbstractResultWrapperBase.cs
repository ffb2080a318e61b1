/*
 * Base for result wrappers: keeps the login outcome and lets subclasses test that it has no error,
 * is valid and has not expired.
 */
namespace Branevik.TraMap.RiskMeterProxyClient
{
    public abstract class AbstractResultWrapperBase
    {
        public readonly LoginResult Login;

        #region Protected members

        protected bool CheckLoginResult()
        {
            return !Login.HasError && Login.LoginIsValid && !Login.Expired;
        }

        protected AbstractResultWrapperBase(LoginResult login)
        {
            Login = login;
        }

        #endregion
    }
}
