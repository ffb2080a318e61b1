/*
 * Turns an address, or coordinates the user supplied, into a GeoCodeResultWrapper through the web
 * service built from RmConfig. GeoCode normally asks the service to geocode the address. When
 * UserDefinedCoords is set, it instead builds a one-candidate proxy result locally from Latitude
 * and Longitude and only calls Login, so the wrapper still carries a login outcome. Each call
 * opens its own service instance and disposes of it. All inputs are fixed at construction.
 */
using System;

using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class GeoCodeInput
    {
        #region Public members

        public readonly RiskMeterProxyClientConfig RmConfig;

        public readonly string Street;

        public readonly string City;

        public readonly string State;

        public readonly string Zip;

        public readonly string Plus4;

        public readonly bool UserDefinedCoords;

        public readonly double Longitude;

        public readonly double Latitude;

        public readonly DateTime ExpireDate;

        public readonly int MapsRemaining;

        /// <summary>
        /// Lists only the address fields. Index 0 is the line break, and the coordinates, expiry
        /// date and map count are not shown.
        /// </summary>
        public override string ToString()
        {
            string[] values =
            {
                Environment.NewLine,
                this.Street,
                this.City,
                this.State,
                this.Zip,
                this.Plus4
            };

            string output = String.Format("GeoCodeInput{0}" +
                "-------------------------------------{0}" +
                "Street:  {1}{0}" +
                "City:    {2}{0}" +
                "State:   {3}{0}" +
                "Zip:     {4}{0}" +
                "Plus4:   {5}", values);

            return output;
        }

        /// <summary>
        /// The returned wrapper holds a GeoCodeResult only when the login is valid and maps remain.
        /// Otherwise its GeoResult is null, on the coordinate path as well.
        /// </summary>
        public GeoCodeResultWrapper GeoCode()
        {
            GeoCodeResultProxyWrapper resultWrapper;

            if ( UserDefinedCoords )
            {
                //  We dont have a method for just logging in,
                //  so we will stuff together some credentials in
                //  addition to our coords. So that the mapper
                //  will log us in and verify our coords

                resultWrapper = new GeoCodeResultProxyWrapper() ;

                resultWrapper.GeoResult = new GeoCodeResultProxy();

                // GeoCodeResult reads a null CdErrors as success, so the synthetic candidate below
                // is parsed instead of being dropped.
                resultWrapper.GeoResult.CdErrors = null ;

                resultWrapper.GeoResult.LocationName = string.Empty ;

                RiskMeterCandidateProxy candidate = new RiskMeterCandidateProxy() ;

                candidate.CensusBlockId = string.Empty ;
                candidate.City = string.Empty ;
                candidate.Firm = string.Empty ;
                // "SP" matches none of the category prefixes, so this candidate falls into
                // GeoCodeCategories.Other. It is the only candidate, so sorting leaves it in
                // place.
                candidate.GeoCode = "SP";
                candidate.Lat = this.Latitude ;
                candidate.Lon = this.Longitude ;
                candidate.Name = string.Empty ;
                candidate.Plus4 = string.Empty ;
                candidate.Precision = string.Empty ;
                candidate.State = string.Empty ;
                candidate.Street = string.Empty;
                candidate.Zip = string.Empty ;

                resultWrapper.GeoResult.Candidates = new RiskMeterCandidateProxy[]{ candidate } ;

                // login
                using (Service myService = WebServiceCreator.CreateService(this.RmConfig))
                {
                    string loginName = this.RmConfig.UserId;
                    string password = this.RmConfig.Password;

                    // Only the login part comes from the server here; the wrapper will parse the
                    // candidate result built above.
                    resultWrapper.Login = myService.Login(loginName, password);
                }

            }
            else
            {
                string loginName = RmConfig.UserId;
                string password = RmConfig.Password;

                using (Service myService = WebServiceCreator.CreateService(this.RmConfig))
                {
                    // One request returns the whole proxy wrapper, with the login outcome and the
                    // geocode result together.
                    resultWrapper = myService.Geocode( loginName, password,
                        Street, City, State, Zip, Plus4 );
                }
            }

            return new GeoCodeResultWrapper( resultWrapper );
        }

        #endregion

        #region Constructors

        public GeoCodeInput( RiskMeterProxyClientConfig rmConfig, string street, string city, string state, string zip, string plus4,
                                bool userDefinedCoords, double longitude, double latitude, DateTime expireDate, int mapsRemaining )
        {
            this.RmConfig = rmConfig;
            this.Street = street;
            this.City = city;
            this.State = state;
            this.Zip = zip;
            this.Plus4 = plus4 ;
            this.UserDefinedCoords = userDefinedCoords ;
            this.Longitude = longitude ;
            this.Latitude = latitude ;
            this.ExpireDate = expireDate;
            this.MapsRemaining = mapsRemaining ;
        }

        #endregion
    }
}
