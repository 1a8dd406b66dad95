/*
 * Results of a car location index search. The constructor and all setters are internal, so only
 * this assembly fills it in and outside callers can only read it. Lists are exposed as
 * ReadOnlyCollection wrappers, which block changes through this object.
 */
using System.Collections.ObjectModel;

namespace Fenvato.TravelData.Car.Response
{
    public sealed class CarIndexResponse
    {
        private ReadOnlyCollection<string> _errorMessages;

        internal CarIndexResponse()
        {
        }

        /// <summary>
        /// MoreLocationCode is fully internal and never exposed; outside callers see only
        /// MoreLocationsAvailable.
        /// </summary>
        internal string MoreLocationCode { get; set; }

        public ReadOnlyCollection<string> HeadLineAds { get; internal set; }

        public ReadOnlyCollection<Place> SimilarNames { get; internal set; }

        public bool MoreLocationsAvailable { get; internal set; }

        public ReadOnlyCollection<CarVendorLocation> CarIndexList { get; internal set; }

        public ReadOnlyCollection<string> ErrorMessages
        {
            get { return _errorMessages; }
            internal set { _errorMessages = value; }
        }

        public string ReferencePoint { get; internal set; }

        public DistanceUnit DistanceUnit { get; internal set; }

        public string StateCode { get; internal set; }
    }
}
