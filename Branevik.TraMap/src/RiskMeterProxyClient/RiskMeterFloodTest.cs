/*
 * Converts a flood test proxy response into display-ready strings. The constructor first copies
 * CdErrors. With no error, each field is copied with null turned into an empty string, and the
 * census tract and panel date are reformatted; with an error, every field is set to "unknown".
 * ToString then prints either the error alone or the full list of fields.
 */
using System;

using Branevik.Lib.Util;
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class RiskMeterFloodTest
    {
        #region Pubilc members

        /// <summary>
        /// Null means success. Any non-null value, including an empty string, switches the whole
        /// object to the error form.
        /// </summary>
        public readonly string CdErrors ;

        public readonly string Sfha ;

        public readonly string Nearby ;

        public readonly string FzDdPhrase ;

        public readonly string CensusTract ;

        public readonly string MapNumber ;

        public readonly string Community ;

        public readonly string CommunityName ;

        public readonly string Zone ;

        public readonly string PanelNumber ;

        public readonly string PanelDate ;

        public readonly string FIPS;

        public bool HasErrors()
        {
            return ( this.CdErrors != null );
        }

        public override string ToString()
        {
            string output;

            // In the error form only CdErrors is printed, followed by a line break; the "unknown"
            // fields are not shown.
            if ( this.HasErrors() )
            {
                string[] errValues = 
                {
                    this.CdErrors,
                    Environment.NewLine
                } ;

                output = String.Format( "CdErrors:  {0}{1}", errValues );
            }
            else
            {
                object[] values = {
                                  Environment.NewLine,
                                  this.Sfha,
                                  this.Nearby,
                                  this.FzDdPhrase,
                                  this.CensusTract,
                                  this.MapNumber,
                                  this.Community,
                                  this.CommunityName,
                                  this.Zone,
                                  this.PanelNumber,
                                  this.PanelDate,
                                  this.FIPS

                              };
                // Index 0 is the line break, so the fields start at {1}. The FIPS line also ends
                // with a line break, so both forms of the output finish with one.
                output = String.Format("SFHA:            {1}{0}" +
                                       "Nearby:          {2}{0}" +
                                       "FzDd Phrase:     {3}{0}" +
                                       "Census Tract:    {4}{0}" +
                                       "Map Number:      {5}{0}" +
                                       "Community:       {6}{0}" +
                                       "Community Name:  {7}{0}" +
                                       "Zone:            {8}{0}" +
                                       "Panel Number:    {9}{0}" +
                                       "Panel Date:      {10}{0}" +
                                       "FIPS:            {11}{0}", values);
            }

            return output;
        }
        #endregion

        #region Private members

        private string ParsePanelDate(string panelDate)
        {
            string safePanelDate = StringUtility.ConvertNullToEmptyString( panelDate ) ;

            // Only an 8-character value that MathUtility accepts as positive numeric is reordered.
            // Anything else, including the empty string that a null input becomes, is returned as
            // it is.
            if ( safePanelDate.Length == 8 )
            {
            
                if ( MathUtility.IsPositiveNumeric( safePanelDate ) )
                {
                    string year = safePanelDate.Substring( 0, 4 ) ;
                    string month = safePanelDate.Substring( 4, 2 ) ;
                    string day = safePanelDate.Substring( 6, 2 ) ;

                    // Splits the value into four, two and two characters and reorders them as
                    // second/third/first, so "12345678" becomes "56/78/1234".
                    string parsedDate = String.Format( "{0}/{1}/{2}", month, day, year );

                    return parsedDate ;
                }
            }
            
            return safePanelDate ;
        }

        // 66965204102002
        // 08093.020000
        private string ParseCensusTract(string unparsedData)
        {
            // Only 11-character values are reformatted: the first five characters are dropped and
            // leading zeros are trimmed from the rest. The last two digits become a decimal part
            // unless they are "00", e.g. "08093020000" gives "200" and "08093020012" gives
            // "200.12". Trimming keeps at least the last two digits: "17167000005" gives ".05".
            string safeCensusTract = StringUtility.ConvertNullToEmptyString(unparsedData);
            if ( safeCensusTract.Length == 11 )
            {
                string tempTract = safeCensusTract.Substring(5);
                // PadLeft keeps at least two characters, so the Substring calls below never get a
                // negative length. For "08093000000", the six trailing characters trim to an empty
                // string and pad to "00", and the method returns an empty string.
                string gobbled = tempTract.TrimStart( new char[]{ '0'} ).PadLeft( 2, '0' ) ;
                int lastTwoLength = gobbled.Length - 2;
                string tract = gobbled.Substring(0, lastTwoLength);
                string lastTwoChars = gobbled.Substring( lastTwoLength );

                if (lastTwoChars.Equals("00"))
                {
                    return tract;
                }

                string formattedCensusTract = String.Format("{0}.{1}", tract, lastTwoChars);

                return formattedCensusTract ;
            }

            // Other lengths are returned unchanged, except that null becomes an empty string.
            return safeCensusTract;
        }
        #endregion

        #region Constructors

        public RiskMeterFloodTest(RiskMeterFloodTestProxy floodTestProxy)
        {
            // CdErrors must be assigned first, because HasErrors reads it to choose the branch
            // below.
            CdErrors = floodTestProxy.CdErrors ;

            if ( !this.HasErrors() )
            {
                Sfha = StringUtility.ConvertNullToEmptyString( floodTestProxy.Sfha );
                Nearby =  StringUtility.ConvertNullToEmptyString( floodTestProxy.Nearby ) ;
                FzDdPhrase = StringUtility.ConvertNullToEmptyString( floodTestProxy.FzDdPhrase );
                // Unlike the other fields, these two go through the parse helpers, which do their
                // own null-to-empty conversion.
                CensusTract = ParseCensusTract( floodTestProxy.CensusTract );
                MapNumber = StringUtility.ConvertNullToEmptyString( floodTestProxy.MapNumber );
                Community = StringUtility.ConvertNullToEmptyString( floodTestProxy.Community );
                CommunityName = StringUtility.ConvertNullToEmptyString( floodTestProxy.CommunityName );
                Zone = StringUtility.ConvertNullToEmptyString( floodTestProxy.Zone ) ;
                PanelNumber = StringUtility.ConvertNullToEmptyString( floodTestProxy.PanelNumber );
                PanelDate = ParsePanelDate( floodTestProxy.PanelDate );
                FIPS = StringUtility.ConvertNullToEmptyString( floodTestProxy.Fips ) ;
            }
            else
            {
                // Error results still get non-null fields, so display code can print them
                // directly.
                Sfha = "unknown" ;
                Nearby = "unknown" ;
                FzDdPhrase = "unknown";
                CensusTract = "unknown";
                MapNumber = "unknown";
                Community = "unknown";
                CommunityName = "unknown";
                Zone = "unknown";
                PanelNumber = "unknown";
                PanelDate = "unknown";
                FIPS = "unknown";
            }
        }
        #endregion
    }
}
