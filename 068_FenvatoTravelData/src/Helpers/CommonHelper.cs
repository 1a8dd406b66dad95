/*
 * Lazily prepares collection arguments passed by ref: a list with its read-only view, and a
 * passenger collection. A null passenger collection becomes one holding a single default
 * passenger, and an empty non-null one stays empty.
 */
using System.Collections.Generic;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Helpers
{

    public static class CommonHelper
    {
        public static void InitializeUnderlyingListAndReadOnlyCollection<T>(ref List<T> underlyingList,
            ref System.Collections.ObjectModel.ReadOnlyCollection<T> readOnlyCollection)
        {
            if (underlyingList == null)
            {
                underlyingList = new List<T>();
            }

            // Because && binds tighter than ||, the wrapper is rebuilt when it is null, or when
            // its runtime type is exactly the read-only collection of Amount or TaxInfo. For those
            // two element types an existing wrapper is always replaced by a fresh view over
            // underlyingList.
            if (readOnlyCollection != null &&
                (readOnlyCollection.GetType() == typeof(System.Collections.ObjectModel.ReadOnlyCollection<Amount>) ||
                 readOnlyCollection.GetType() == typeof(System.Collections.ObjectModel.ReadOnlyCollection<TaxInfo>)) ||
                readOnlyCollection == null)
            {
                readOnlyCollection = new System.Collections.ObjectModel.ReadOnlyCollection<T>(underlyingList);
            }
        }



        internal static void HandleDefaultPassengerCollection(
            ref System.Collections.ObjectModel.Collection<PassengerRequest> passengers)
        {
            if (passengers == null)
            {
                passengers = new System.Collections.ObjectModel.Collection<PassengerRequest>();
                passengers.Add(PassengerRequest.RetrieveDefaultPassenger());
            }
        }
        public static bool EnableFiddlerOnProduction { get; set; }
    }
}
