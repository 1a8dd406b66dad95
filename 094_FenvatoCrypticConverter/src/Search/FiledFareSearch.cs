/*
 * Holds options for a filed-fare search: flags for returning every fare or only an index,
 * passengers keyed by integer, and specific fare numbers. The constructor sets both flags to false
 * and starts both collections empty, so neither is null after construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Fenvato.TravelData;

namespace Fenvato.CrypticConverter.Search
{
    public class FiledFareSearch
    {
        #region Public Properties

        #region General
        public bool ReturnAllFares { get; set; }
        public bool ReturnIndexOnly { get; set; }
        #endregion General

        #region Passengers
        public Dictionary<int, Person> Passengers { get; set; }
        #endregion Passengers

        public Collection<int> FareNumbers { get; set; }

        #endregion Public Properties

        #region Constructors
        public FiledFareSearch()
        {
            ReturnAllFares = false;
            ReturnIndexOnly = false;
            Passengers = new Dictionary<int, Person>();
            FareNumbers = new Collection<int>();
        }
        #endregion Constructors
    }
}
