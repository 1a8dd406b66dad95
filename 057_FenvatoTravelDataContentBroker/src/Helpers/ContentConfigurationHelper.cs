/*
 * Reads rail carrier settings from the GallaDorConfiguration carrier list and turns them into name
 * lists, carrier models, detail objects or a single description. The filters keep only rail
 * content and match product keys without regard to case. The two PCC-based queries also compare
 * PCCs after zero-padding both sides to four characters. A lazily created shared instance is
 * guarded by a double-checked lock, and setting ReStartInstance makes the next read replace it.
 * Two private helpers wrap XML elements one to one into provider and provider-carrier objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using static Fenvato.Smartpoint.Enterprise.LocalModels.Enums;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    public class ContentConfigurationHelper
    {
        private static readonly object padlock = new object();
        /// <summary>
        /// Volatile, so a thread that reads the reference outside the lock sees the assigned
        /// object.
        /// </summary>
        private static volatile ContentConfigurationHelper instance;

        /// <summary>
        /// Setting this to true makes the next Instance read build a new object and reset the flag
        /// to false.
        /// </summary>
        public static bool ReStartInstance { get; set; }

        public static ContentConfigurationHelper Instance
        {
            get
            {
                if (instance == null || ReStartInstance)
                {
                    lock (padlock)
                    {
                        // Checked again inside the lock so that when several threads pass the
                        // first check, only one creates the instance.
                        if (instance == null || ReStartInstance)
                        {
                            instance = new ContentConfigurationHelper();
                            ReStartInstance = false;
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns the carrier names of matching rail carriers, sorted with the default string
        /// comparer. With no matches the list holds only "NONE"; matches "TGV" and "ICE" come back
        /// as "ICE", "TGV".
        /// </summary>
        public static List<string> GetRailCarriers(string productKey, BookingFile bookingFile, string currentPcc)
        {
            var carriers = new List<string>();

            var toReturn = GetRailCarriersInfo(productKey, bookingFile, currentPcc);

            toReturn.ForEach(m => carriers.Add(m.Carrier));

            if (carriers.Count == 0)
            {
                carriers.Add(("NONE"));
            }

            carriers.Sort();

            return carriers;
        }

        /// <summary>
        /// Filters on rail content type, case-insensitive product key and PCC. Both PCCs are
        /// zero-padded to four characters first, so a configured "123" matches a current "0123". A
        /// null configured list yields an empty result.
        /// </summary>
        public static List<NonHostCarrierModel> GetRailCarriersInfo(string productKey, BookingFile bookingFile, string currentPcc)
        {
            var toReturn = new List<NonHostCarrierModel>();

            var carriersList = GallaDorConfiguration.Instance.GetConfiguredCarriersList(bookingFile);

            if (carriersList != null)
            {
                toReturn = carriersList.Where(cc => cc.ContentTpe == NHCCarrierContentType.Rail &&
                        cc.ProductKey.Equals(productKey, StringComparison.InvariantCultureIgnoreCase) &&
                        cc.PccCode.PadLeft(4,'0').Equals(currentPcc.PadLeft(4, '0'), StringComparison.InvariantCultureIgnoreCase)).ToList();
            }

            return toReturn;
        }

        /// <summary>
        /// Does not filter by PCC. Builds one CarrierDetails from each match's Carrier and
        /// IataCode, then sorts them by Description with string.CompareTo.
        /// </summary>
        public static List<CarrierDetails> GetRailCarriersDetails(string productKey, BookingFile bookingFile)
        {
            var toReturn = new List<CarrierDetails>();

            var carriersDetails = GallaDorConfiguration.Instance.GetConfiguredCarriersList(bookingFile)
                        .Where(y => y.ContentTpe == NHCCarrierContentType.Rail && y.ProductKey.Equals(productKey, StringComparison.InvariantCultureIgnoreCase))
                        .ToList();
            
            carriersDetails.ForEach(m =>
            {
                var carrier = new CarrierDetails(m.Carrier, m.IataCode);
                toReturn.Add(carrier);
            });

            toReturn.Sort((car1, car2) => car1.Description.CompareTo(car2.Description));

            return toReturn;
        }

        /// <summary>
        /// Scans every configured rail carrier and returns the Carrier name whose IataCode equals
        /// the code; if several match, the last one wins. With no match the input code comes back
        /// unchanged. "BN" maps to "BENE" only when at least one rail carrier is configured,
        /// because that check runs inside the loop.
        /// </summary>
        public static string GetRailCarrierDescriptionByCode(string carrierCode)
        {
            var toReturn = carrierCode;

            GallaDorConfiguration.Instance.ConfiguredCarriers.Where(y => y.ContentTpe == NHCCarrierContentType.Rail)
                        .ToList()
                        .ForEach(m =>
                        {
                            if (carrierCode.Equals("BN"))
                            {
                                toReturn = "BENE";
                                // Leaves only the lambda for this element; ForEach moves on to the
                                // next carrier, and each pass sets the same value.
                                return;
                            }

                            if (!string.IsNullOrEmpty(carrierCode) && m.IataCode.Equals(carrierCode))
                            {
                                toReturn = m.Carrier;
                            }
                        });

            return toReturn;
        }

        /// <summary>
        /// Set the parameters to handle configuration in ContentProviders element.
        /// It takes data from a SendRailConfiguration parameter that contains a list all ContentProvider element which contents the ContentProvidersCarriers.
        /// </summary>
        /// <param name="contentProvidersSended">A list all ContentProvider element which contents the ContentProvidersCarriers.</param>
        /// <returns>A list all ContentProvier Object to Handle.</returns>
        private static List<ContentProvider> SetContentProviders(List<XElement> contentProvidersSended)
        {
            var contentProviders = new List<ContentProvider>();

            foreach (var contentProviderSend in contentProvidersSended)
            {
                // One ContentProvider per element, in input order; an empty list gives an empty
                // result.
                var contentProvider = new ContentProvider(contentProviderSend);
                contentProviders.Add(contentProvider);
            }

            return contentProviders;
        }

        /// <summary>
        /// Set the parameters to handle configuration in ContentProviders Carriers elements included in ContentProviders element.
        /// It takes data from a SendRailConfiguration parameter that contains a list all ContentProviders Carriers element.
        /// </summary>
        /// <param name="contentProviderCarriersSended">A list all ContentProviders Carriers element which contents the carriers active and inactive for every provider and agent.</param>
        /// <returns>A list all ContentProvierCarriers Object to Handle.</returns>
        private static List<ContentProviderCarrier> SetContentProviderCarriers(List<XElement> contentProviderCarriersSended)
        {
            var contentProviders = new List<ContentProviderCarrier>();

            foreach (var contentProviderCarrierSend in contentProviderCarriersSended)
            {
                // One ContentProviderCarrier per element, in input order; an empty list gives an
                // empty result.
                var contentProvider = new ContentProviderCarrier(contentProviderCarrierSend);
                contentProviders.Add(contentProvider);
            }

            return contentProviders;
        }
    }
}
