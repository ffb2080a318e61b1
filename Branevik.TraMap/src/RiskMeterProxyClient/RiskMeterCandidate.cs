/*
 * Represents one geocoded address candidate, built from cleaned proxy fields. The constructor
 * derives two values: CensusBlockId, cut from a 15-character census block value, and
 * GeoCodeCategory, picked from the geocode prefix. CompareTo orders candidates by that category,
 * which is how GeoCodeResult sorts its list. AskRiskMeter sends the candidate's fields back to the
 * service together with map size and zoom, and wraps the reply.
 */
using System;

using Branevik.Lib.Util;
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class RiskMeterCandidate
        :
        IComparable<RiskMeterCandidate>
    {
        #region Public members

        public readonly GeoCodeResult GeoResult;
        public readonly string Street;
        public readonly string City;
        public readonly string State;
        public readonly string Zip;
        public readonly string Plus4;
        public readonly double Lon;
        public readonly double Lat;
        public readonly string GeoCode;
        public readonly GeoCodeCategories GeoCodeCategory;
        public readonly string Firm;
        public readonly string UnformattedCensusBlockId;
        public readonly string CensusBlockId;
        public readonly string Precision;

        /// <summary>
        /// Declaration order is the sort order: SX has value 0 and sorts first, Other has value 9
        /// and sorts last. Moving a member changes which candidate comes first.
        /// </summary>
        public enum GeoCodeCategories
        {
            SX,
            S5,
            S4,
            S3,
            S2,
            Z6,
            S6,
            S1,
            Z1,
            Other
        }

        /// <summary>
        /// Implementation of IComparable interface
        /// </summary>
        /// <param name="candidate">Comparison Object</param>
        /// <returns>
        /// 0 - objects are tied
        /// + - this object sorts after candidate
        /// - - this object sorts before candidate
        /// </returns>
        public int CompareTo(RiskMeterCandidate candidate)
        {
            // A null argument yields a positive value, so a non-null candidate sorts after null.
            if (candidate == null)
            {
                return int.MaxValue;
            }

            // Values run from 0 to 9, so the difference stays between -9 and 9 and cannot
            // overflow. For example, S3 (3) against Z6 (5) gives -2, so S3 sorts first.
            return (((int)GeoCodeCategory) - ((int)candidate.GeoCodeCategory));
        }

        public string SimpleToString()
        {
            // Zip and Plus4 must not be null here; GeoCodeResult passes empty strings in their
            // place.
            string trimmedZip = Zip.Trim();
            string trimmedPlus4 = Plus4.Trim() ;

            // The hyphen is added only when both parts are non-blank: "12345 " with "6789" gives
            // "12345-6789", while a blank Plus4 leaves "12345".
            if ( trimmedPlus4.Length > 0 && trimmedZip.Length > 0 )
            {
                trimmedZip = trimmedZip + '-' + trimmedPlus4 ;
            }

            string[] values =
            {
                this.Street,
                this.City,
                this.State,
                trimmedZip
            };

            // Only the zip part is trimmed; Street, City and State are used as they are.
            string output = String.Format("{0} {1}, {2} {3}", values);

            return output ;
        }

        public override string ToString()
        {
            // Index 0 is the line break, so the fields start at {1}. This array and the format
            // string must change together.
            object[] values = {
                              Environment.NewLine,
                              this.Street,
                              this.City,
                              this.State,
                              this.Zip,
                              this.Plus4,
                              this.Lon,
                              this.Lat,
                              this.GeoCode,
                              this.Firm,
                              this.UnformattedCensusBlockId,
                              this.CensusBlockId,
                              this.Precision,
                          };

            string output = String.Format("Street:         {1}{0}" +
                                          "City:           {2}{0}" +
                                          "State:          {3}{0}" +
                                          "Zip:            {4}{0}" +
                                          "Plus4:          {5}{0}" +
                                          "Lon:            {6}{0}" +
                                          "Lat:            {7}{0}" +
                                          "GeoCode:        {8}{0}" +
                                          "Firm:           {9}{0}" +
                                          "UnformattedCensusBlockId:  {10}{0}" +
                                          "CensusBlockId:  {11}{0}" +
                                          "Precision:      {12}", values);

            return output;
        }

        /// <summary>
        /// Credentials come from the config passed in, not from anything stored on the candidate.
        /// </summary>
        public RiskMeterResultWrapper AskRiskMeter( RiskMeterProxyClientConfig rmConfig,
                int mapWidth, int mapHeight, double zoom )
        {
            string loginName = rmConfig.UserId;
            string password = rmConfig.Password;

            string street = this.Street;
            string city = this.City;
            string state = this.State;
            string zip = this.Zip;
            string plus4 = this.Plus4;
            double lat = this.Lat;
            double lon = this.Lon;
            string geoCode = this.GeoCode;
            string firm = this.Firm;
            string unformattedCensusBlockId = this.UnformattedCensusBlockId;
            string precision = this.Precision;

            using (Service myService = WebServiceCreator.CreateService(rmConfig))
            {
                RiskMeterResultProxyWrapper riskWrapper
                = myService.AskRiskMeter(loginName, password, street, city, state, zip, plus4, lon, lat,
                        geoCode, firm, unformattedCensusBlockId, precision, mapWidth, mapHeight, zoom);

                // The wrapper is built inside the using block, before the service is disposed.
                return new RiskMeterResultWrapper(riskWrapper, false);
            }
        }
        #endregion

        #region Private members

        private GeoCodeCategories GetGeoCodeCategory(string geocode)
        {
            // Lower-casing makes the prefix match case-insensitive, so "S5" and "s5x" both map to
            // S5. A null geocode would throw here, but GeoCodeResult passes empty strings, which
            // fall through to Other.
            string geocodeLower = geocode.ToLower();

            // Each test checks a different two-character prefix, so the order of the checks does
            // not change the result. Only the enum order decides the sort.
            if (geocodeLower.StartsWith("sx"))
            {
                return GeoCodeCategories.SX;
            }

            if (geocodeLower.StartsWith("z6"))
            {
                return GeoCodeCategories.Z6;
            }

            if (geocodeLower.StartsWith("s6"))
            {
                return GeoCodeCategories.S6;
            }

            if (geocodeLower.StartsWith("s5"))
            {
                return GeoCodeCategories.S5;
            }

            if (geocodeLower.StartsWith("s4"))
            {
                return GeoCodeCategories.S4;
            }

            if (geocodeLower.StartsWith("s3"))
            {
                return GeoCodeCategories.S3;
            }

            if (geocodeLower.StartsWith("s2"))
            {
                return GeoCodeCategories.S2;
            }

            if (geocodeLower.StartsWith("s1"))
            {
                return GeoCodeCategories.S1;
            }

            if (geocodeLower.StartsWith("z1"))
            {
                return GeoCodeCategories.Z1;
            }

            // Anything unmatched falls here and sorts last, including an empty string and the "SP"
            // code used for user-defined coordinates.
            return GeoCodeCategories.Other;
        }

        private string ParseCensusBlockId(string unparsedData)
        {
            // Any other length, including an empty string, is returned unchanged. For a
            // 15-character value the substring from index 11 keeps the last 4 characters.
            if (unparsedData.Length == 15)
            {
                // Everything after position 10 is the block code
                string blockCode = unparsedData.Substring(11);

                return blockCode;
            }

            return unparsedData;
        }

        #endregion

        #region Constructors

        public RiskMeterCandidate(GeoCodeResult geoResult, string street, string city, string state, string zip, string plus4,
                                  double lon, double lat, string geoCode,
                                  string firm, string unformattedCensusBlockId, string precision)
        {
            this.GeoResult = geoResult;
            this.Street = street;
            this.City = city;
            this.State = state;
            this.Zip = zip;
            this.Plus4 = plus4;
            this.Lon = lon;
            this.Lat = lat;
            this.GeoCode = geoCode ;
            this.Firm = firm ;
            this.UnformattedCensusBlockId = unformattedCensusBlockId ;
            this.CensusBlockId = ParseCensusBlockId( unformattedCensusBlockId ) ;
            this.Precision = precision ;
            // The category is derived once, and GeoCode is readonly, so the two cannot fall out of
            // step.
            this.GeoCodeCategory = GetGeoCodeCategory( geoCode ) ;
        }

        #endregion
    }
}
