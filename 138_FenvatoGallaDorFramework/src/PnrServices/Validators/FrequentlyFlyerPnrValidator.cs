/*
 * Passes only when the booking has passengers and each passenger holds at least one frequent flyer
 * card. Along the way it adds entries to the caller's list under key 0: first the name prefix for
 * the current GDS, then the frequent flyer prefix.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal sealed class FrequentlyFlyerPnrValidator : IPnrValidator
    {
        public FrequentlyFlyerPnrValidator(ITraveldataService dataService, List<KeyValuePair<int, string>> lastSuccessfulValidatedEntrieses)
        {
            DataService = dataService;
            LastSuccessfulValidatedEntries = lastSuccessfulValidatedEntrieses;
        }

        public string CommandText
        {
            get { return "FREQUENT FLYER NUMBER"; }
        }

        private List<KeyValuePair<int, string>> LastSuccessfulValidatedEntries { get; set; }

        private ITraveldataService DataService { get; set; }


        public bool Validate(BookingFile booking)
        {
            if (!ValidatePassengerName(booking))
            {
                return false;
            }

            // The name entry is already in the list at this point, so a failure here leaves it
            // there without the frequent flyer entry.
            if (booking.Passengers.Any(person => !person.FrequentFlyerCards.Any()))
            {
                return false;
            }
            // Elsavan uses "M." and every other system "MP*".
            string value = DataService.CurrentGds.Equals(Gds.Elsavan) ? "M." : "MP*";

            AddToSuccessfullyValidatedEntries(value);

            return true;
        }

        private bool ValidatePassengerName(BookingFile booking)
        {
            // A booking with no passengers fails before anything is added.
            if (!booking.Passengers.Any())
            {
                return false;
            }

            // Gives "N:" on Elsavan and "N." elsewhere.
            string value = "N" + (DataService.CurrentGds.Equals(Gds.Elsavan) ? ":" : ".");
            AddToSuccessfullyValidatedEntries(value);
            return true;
        }

        private void AddToSuccessfullyValidatedEntries(string value)
        {
            // When no list was passed in, a private one is created, and the caller does not see
            // its entries.
            if (LastSuccessfulValidatedEntries == null)
            {
                LastSuccessfulValidatedEntries = new List<KeyValuePair<int, string>>();
            }
            
            LastSuccessfulValidatedEntries.Add(new KeyValuePair<int, string>(0, value));
        }
    }
}
