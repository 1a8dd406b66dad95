using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a carrier where name changes are not allowed.
    /// </summary>
    public class NameChangeRestrictedCarrier
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public NameChangeRestrictedCarrier()
        {
        }

        /// <summary>
        /// The vendor code.
        /// </summary>
        public string Vendor_Code { get; set; }

        /// <summary>
        /// A textual description of the name change restricted carrier.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Retrieves all results from the backing cache.
        /// </summary>
        /// <returns>All the name change restricted carriers in the master lookup file.</returns>
        public static IEnumerable<NameChangeRestrictedCarrier> RetrieveAll()
        {
            // Rows are read from the local cache dataset and are not changed here.
            IEnumerable<CacheDataset.NameChange_Restricted_CarriersRow> classes = CacheHelper.GetNameChange_Restricted_Carriers();
            List<NameChangeRestrictedCarrier> nameChangeRestrictedCarriers = new List<NameChangeRestrictedCarrier>();

            // A null result from the cache gives an empty list, never null.
            if (classes != null)
            {
                foreach (var row in classes)
                {
                    // Each row is copied into a new object, so the returned items do not share
                    // state with the cached rows.
                    NameChangeRestrictedCarrier nameChangeRestrictedCarrier = new NameChangeRestrictedCarrier();
                    nameChangeRestrictedCarrier.Vendor_Code = row.Vendor_Code;
                    nameChangeRestrictedCarrier.Description = row.Description;

                    nameChangeRestrictedCarriers.Add(nameChangeRestrictedCarrier);
                }
            }

            // The list is complete before it is returned, so enumerating the result again does not
            // re-read the cache.
            return nameChangeRestrictedCarriers;
        }
    }
}
