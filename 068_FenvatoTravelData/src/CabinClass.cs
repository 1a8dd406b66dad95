using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a cabin class.
    /// </summary>
    public class CabinClass
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public CabinClass()
        {
        }

        /// <summary>
        /// The numeric airline code.
        /// </summary>
        public string AirlineCode { get; set; }

        /// <summary>
        /// The specific airline cabin class code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// A textual description of the cabin code.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Retrieves all results from the backing cache.
        /// </summary>
        /// <returns>All the cabin classes in the master lookup file.</returns>
        public static IEnumerable<CabinClass> RetrieveAll()
        {
            // Whatever the cache holds is copied into new CabinClass objects, so callers can
            // change the results without touching the cached rows.
            var classes = CacheHelper.GetCabinClass();
            List<CabinClass> cabinClasses = new List<CabinClass>();

            // When the cache returns null, an empty list comes back instead of null, so callers
            // can enumerate the result without a null check.
            if (classes != null)
            {
                foreach (var row in classes)
                {
                    CabinClass cabinClass = new CabinClass();
                    cabinClass.AirlineCode = row.AirlineCode;
                    cabinClass.Code = row.Code;
                    cabinClass.Description = row.Description;

                    cabinClasses.Add(cabinClass);
                }
            }

            // The list is fully built here, so enumerating the result twice does not query the
            // cache again.
            return cabinClasses;
        }
    }
}
