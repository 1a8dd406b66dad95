using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Extensions;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// A seat or berth given to passengers, with coach and place labels held at a fixed width.
    /// </summary>
    public class PlaceAllocation : IPlaceAllocation
    {
        private string coachLabel;
        private string placeLabel;
        public PlaceAllocation()
        {
            this.ReferencePassengers = new List<string>();
            this.PlaceCharacteristics = new List<PlaceCharacteristic>();
        }
        /// <summary>
        /// The setters call Length on the value, so setting null throws NullReferenceException.
        /// </summary>
        public string CoachLabel
        {
            get { return this.coachLabel; }
            set
            {
                // CoachLabel = CurrentRelatedArrangement/ServicingItem/PlaceAssignment/CoachLabel
                // Cette chaine de caractÃ¨res doit Ãªtre sur 2 caractÃ¨res. Le remplissage des 2 premiers caractÃ¨res se fait avec des zÃ©ros Ã  gauche si jamais le numÃ©ro de voiture est sur 1 seul caractÃ¨re (Ex : "02").
                if (value.Length > 2)
                {
                    this.coachLabel = value.Remove(0, value.Length - 2); // on ne retient que les 2 derniers caractères
                }
                else
                {
                    this.coachLabel = value.PadLeft(2, '0');
                }
            }
        }
        public string PlaceLabel
        {
            get { return this.placeLabel; }
            set
            {
                //PlaceLabel = CurrentRelatedArrangement/ServicingItem/PlaceAssignment/PlaceLabel
                // Cette chaine de caractÃ¨res doit Ãªtre sur 4 caractÃ¨res. Le remplissage des 4 premiers caractÃ¨res se fait avec des zÃ©ros Ã  gauche si jamais le numÃ©ro de place est sur 1 Ã  3 caractÃ¨res (encations, couchettes).
                if (value.Length > 4)
                {
                    this.placeLabel = value.Remove(0, value.Length - 4);
                }
                else
                {
                    this.placeLabel = value.PadLeft(4, '0');
                }
            }
        }
        public string SeatDirection
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.SeatDirection); }
        }
        public string SeatPosition
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.SeatPosition); }
        }
        public string SmokingChoice
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.SmokingChoice); }
        }
        /// <summary>
        /// Reads the CoachFacilities characteristic despite the property's spelling.
        /// </summary>
        public string CoachFalicilities
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.CoachFacilities); }
        }
        public string CoachOrganization
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.CoachOrganization); }
        }
        public string TrainDeck
        {
            get { return GetPlaceCharacteristic(PlaceCharacteristicType.TrainDeck); }
        }

        public IList<string> ReferencePassengers
        {
            get;
            set;
        }
        public IList<PlaceCharacteristic> PlaceCharacteristics
        {
            get;
            set;
        }
        public string AllocationPassengerNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Matches the enum's description text against TypeCode ignoring case and takes the first
        /// hit; an absent characteristic yields an empty string.
        /// </summary>
        private string GetPlaceCharacteristic(PlaceCharacteristicType characteristic)
        {
            string toReturn = string.Empty;

            string characteristicValue = characteristic.GetDescription();

            // A characteristic with a null TypeCode throws here.
            if (this.PlaceCharacteristics != null && this.PlaceCharacteristics.Any(x => x.TypeCode.Equals(characteristicValue, StringComparison.OrdinalIgnoreCase)))
            {
                toReturn = this.PlaceCharacteristics.First((x) => x.TypeCode.Equals(characteristicValue, StringComparison.OrdinalIgnoreCase)).ValueText;
            }

            // Removes leading commas, then surrounding spaces: ", window" becomes "window". A null
            // ValueText throws at this point.
            return toReturn.TrimStart(',').Trim();
        }
    }
}
