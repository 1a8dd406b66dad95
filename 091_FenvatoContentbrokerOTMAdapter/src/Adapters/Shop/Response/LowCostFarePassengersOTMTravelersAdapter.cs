/*
 * Gathers the passengers of every fare in every airfare quote, converts each one to an OTM Person
 * keyed by its ID, and appends them as one traveler reference list to the offers' Items1. Quotes
 * whose Fares is null contribute nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Person = Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Person;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	internal class LowCostFarePassengersOTMTravelersAdapter
	{
		internal static void PerformConversion(System.Collections.ObjectModel.ReadOnlyCollection<AirfareQuote> airfareQuotes, ref Offers offers)
		{
			var OTMPersons = new Dictionary<string, Person>();

			// This will contain all the Airfare.Passengers for every AirfareQuote
			var passengers = airfareQuotes
				.SelectMany(afq => afq.Fares?.SelectMany(f => f.Passengers) ?? Enumerable.Empty<Fenvato.TravelData.Person>());

			// Guards the dictionary, which is not thread-safe, across the parallel loop; when
			// several passengers share an ID, whichever thread reaches the check first decides the
			// stored Person.
			var lockOTMPersons = new object();

			// This `Parallel.ForEach` populates OTMPersons with one entry per distinct passenger id.
			Parallel.ForEach(passengers, passenger =>
			{
				var otmPerson = new Person() { 
					id = passenger.ID.ToString(), 
					Item = new TravelType() { passengerTypeCode = passenger.SpecificPassengerTypeCode },
					PersonName = new PersonName() { Given = passenger.FirstName, Surname = passenger.LastName }
				};

				lock (lockOTMPersons)
				{
					if (!OTMPersons.ContainsKey(otmPerson.id))
						OTMPersons.Add(otmPerson.id, otmPerson);
				}
			});

			// Now collect all the OTM.Persons
			var referenceListTravelers = new List<ReferenceList_Traveler>();
				
			var referenceListOTMPersons = new ReferenceList_Traveler()
			{
				Items = OTMPersons.Values.ToArray()
			};

			referenceListTravelers.Add(referenceListOTMPersons);

			// Exactly one reference list is appended, even when no passengers were found; when
			// offers is null the converted travelers are dropped.
			if (offers != null)
			{
				if (offers.Items1 != null && offers.Items1.Any())
				{
					var items1 = offers.Items1.ToList();
					items1.AddRange(referenceListTravelers);
					offers.Items1 = items1.ToArray();
				}
				else
					offers.Items1 = referenceListTravelers.ToArray();
			}
		}
	}
}
