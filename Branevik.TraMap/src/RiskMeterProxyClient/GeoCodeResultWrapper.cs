/*
 * Wraps a geocode proxy response. It always converts the login part, and converts the geocode part
 * only when that login is usable and maps remained at login; otherwise GeoResult is null.
 */
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class GeoCodeResultWrapper : AbstractResultWrapperBase
    {
        #region Public members

        public readonly GeoCodeResult GeoResult;

        #endregion

        #region Constructors

        public GeoCodeResultWrapper(GeoCodeResultProxyWrapper resultProxyWrapper )
        : base( new LoginResult( resultProxyWrapper.Login ) )
        {
            bool noProblems = CheckLoginResult() ;

            // A valid login with zero maps remaining still leaves GeoResult null.
            if ( noProblems && Login.MapsRemainingAtLogin > 0 )
            {
                this.GeoResult = new GeoCodeResult(resultProxyWrapper.GeoResult);
            }
            else
            {
                this.GeoResult = null;
            }

        }
        #endregion
    }
}
