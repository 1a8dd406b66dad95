/*
 * Attaches travelers to every fare of every fare quote already on the response. People are taken
 * only from the first traveler reference list. Nothing happens unless that list holds Person items
 * and the response already has fare quotes, so this must run after fare quotes are filled. Each
 * fare receives its own copies of the passengers.
 */
using System.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Person = Fenvato.TravelData.Person;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
    internal class OTMTravelersLowCostFarePassengersAdapter
    {
        internal static void PerformConversion(ReferenceList_Traveler[] OTMReferenceList_Travelers, ref LowCostFareResponse response)
        {
            if (OTMReferenceList_Travelers is not null && OTMReferenceList_Travelers.Any()
          && OTMReferenceList_Travelers.First()?.Items is not null
          && OTMReferenceList_Travelers.First().Items.OfType<Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Person>().Any()
          && response.FareQuotes is not null && response.FareQuotes.Any())
            {
                var paxList = new System.Collections.Generic.List<Person>();
                foreach (var OTMPerson in OTMReferenceList_Travelers.First().Items.OfType<Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Person>())
                {
                    var person = new Person
                    {
                        ID = new System.Guid(OTMPerson.id),
                        SpecificPassengerTypeCode = (OTMPerson.Item as TravelType)?.passengerTypeCode,
                        FirstName = OTMPerson.PersonName?.Given,
                        LastName = OTMPerson.PersonName?.Surname
                    };
                    paxList.Add(person);
                }

                foreach (var fareQuote in response.FareQuotes)
                {
                    if (fareQuote.Fares is not null && fareQuote.Fares.Any())
                    {
                        foreach (var fare in fareQuote.Fares)
                        {
                            var passengerList = new System.Collections.Generic.List<Person>();
                            // Making fresh copies for each fare keeps one fare's type override
                            // from leaking into other fares that share paxList.
                            foreach (var pax in paxList)
                            {
                                var passenger = new Person
                                {
                                    ID = pax.ID,
                                    SpecificPassengerTypeCode = pax.SpecificPassengerTypeCode,
                                    FirstName = pax.FirstName,
                                    LastName = pax.LastName
                                };

                                // A fare-level code replaces every passenger's type. For a fare
                                // coded "CHD", all passengers on that fare get "CHD" regardless of
                                // their own type.
                                if (!string.IsNullOrEmpty(fare.SpecificPassengerTypeCode))
                                {
                                    passenger.SpecificPassengerTypeCode = fare.SpecificPassengerTypeCode;
                                }

                                passengerList.Add(passenger);
                            }

                            fare.PassengerList = passengerList;
                        }
                    }
                }
            }
        }
    }
}
