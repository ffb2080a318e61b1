/*
 * Converts a geocode proxy response into either an error string or a sorted list of
 * RiskMeterCandidate objects. The constructor copies CdErrors first. When it is non-null the list
 * stays null; otherwise ParseCandidates builds one candidate per proxy entry, replaces null
 * strings with empty ones and sorts the list by geocode category. HasCandidates and CandidateCount
 * guard against both a null list and an empty one, while GetCandidate indexes the list directly.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Branevik.Lib.Util;
using Branevik.TraMap.WebService;

namespace Branevik.TraMap.RiskMeterProxyClient
{
    public sealed class GeoCodeResult
    {
        #region Public members

        /// <summary>
        /// Null means success. Any non-null value, even an empty string, counts as an error.
        /// </summary>
        public readonly string CdErrors ;

        public readonly List<RiskMeterCandidate> Candidates ;

        public bool HasErrors()
        {
            return ( this.CdErrors != null ) ;
        }

        /// <summary>
        /// Has no bounds or null check, so callers should check CandidateCount first, as ToString
        /// does; an error result has a null list.
        /// </summary>
        public RiskMeterCandidate GetCandidate( int index )
        {
            return Candidates[ index ] ;
        }

        public bool HasCandidates
        {
            get
            {
                return ( this.Candidates != null && this.Candidates.Count > 0 ) ;
            }
        }

        public int CandidateCount
        {
            get
            {
                // Returns 0 for a null list and for an empty one alike.
                if ( ! this.HasCandidates )
                {
                    return 0 ;
                }

                return this.Candidates.Count ;
            }
        }

        public override string ToString()
        {
            StringBuilder showme = new StringBuilder() ;

            showme.AppendLine( Environment.NewLine + "GeoCodeResult" ) ;
            showme.AppendLine( "-------------------------------------" ) ;

            if ( HasCandidates )
            {
                for ( int idx = 0 ; idx < CandidateCount ; idx ++ )
                {
                    RiskMeterCandidate cand = GetCandidate( idx ) ;
                    // Candidate numbers start at 0 and follow the sorted order, not the order the
                    // server sent.
                    showme.AppendFormat( "{0}Candidate {1}:{0}", Environment.NewLine, idx ) ;
                    showme.AppendLine( cand.ToString() ) ;
                }
            }
            else
            {
                showme.AppendLine( Environment.NewLine + "Candidate:  N/A" ) ;
            }

            return showme.ToString() ;
        }
        #endregion

        #region Private members

        private List<RiskMeterCandidate> ParseCandidates(GeoCodeResultProxy geoResultProxy)
        {
            List<RiskMeterCandidate> candidates = new List<RiskMeterCandidate>();

            foreach (RiskMeterCandidateProxy candidateProxy in geoResultProxy.Candidates)
            {
                string street = StringUtility.ConvertNullToEmptyString( candidateProxy.Street) ;

                string city = StringUtility.ConvertNullToEmptyString( candidateProxy.City ) ;

                string state = StringUtility.ConvertNullToEmptyString( candidateProxy.State ) ;

                string zip = StringUtility.ConvertNullToEmptyString( candidateProxy.Zip );

                string plus4 = StringUtility.ConvertNullToEmptyString( candidateProxy.Plus4 );

                double lon = candidateProxy.Lon ;

                double lat = candidateProxy.Lat ;

                string geocode = StringUtility.ConvertNullToEmptyString(candidateProxy.GeoCode);

                string firm = StringUtility.ConvertNullToEmptyString(candidateProxy.Firm);

                string unformattedCensusBlockId
                    = StringUtility.ConvertNullToEmptyString(candidateProxy.CensusBlockId);

                string precision = StringUtility.ConvertNullToEmptyString(candidateProxy.Precision);

                // Passing this gives each candidate a reference back to the result that owns it.
                RiskMeterCandidate candidate = new RiskMeterCandidate(
                    this, street, city, state, zip, plus4,
                    lon, lat, geocode, firm,
                    unformattedCensusBlockId, precision);

                candidates.Add( candidate );
            }

            // sort the candidates by GeocodeCategory
            candidates.Sort() ;

            // List.Sort does not keep ties in their original order, so candidates in the same
            // category may come out in any order relative to each other.
            return candidates ;
        }

        #endregion

        #region Constructors

        public GeoCodeResult(GeoCodeResultProxy geoResultProxy)
        {
            this.CdErrors = geoResultProxy.CdErrors;

            // With errors present the candidates are never parsed, so HasCandidates is false and
            // CandidateCount is 0.
            if ( this.HasErrors())
            {
                this.Candidates = null;
                return;
            }

            this.Candidates = ParseCandidates(geoResultProxy) ;
        }

        #endregion
    }
}
