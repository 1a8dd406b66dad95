/*
 * Holds a place allocation: coach and place labels normalised to fixed widths, the passengers it
 * refers to, and a list of place characteristics. The six named characteristic properties and
 * SeatCharacteristics compute their text from PlaceCharacteristics on every read, so changes to
 * that list show up at once and nothing is cached.
 */
namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fenvato.Smartpoint.Enterprise.Utilities.Extensions;
    using Fenvato.TravelData.ContentBroker.Enums;
	
    [Serializable]
    public class PlaceAllocation
    {
        #region Private Fields
        private string coachLabel;
        private string placeLabel;
        #endregion Private Fields

        #region Constructors
        /// <summary>
        /// Both lists start empty, so callers can add to a new instance directly; the setters can
        /// still replace either list with null, which the readers below check for.
        /// </summary>
        public PlaceAllocation()
        {
            ReferencePassengers = new List<string>();
            PlaceCharacteristics = new List<PlaceCharacteristic>();
        }
        #endregion Constructors

        #region Public Properties

        public string CoachLabel
        {
            get
            {
                return coachLabel;
            }
            // Keeps exactly two characters: longer labels keep their last two, so "123" becomes
            // "23"; shorter ones are left-padded with zeros, so "7" becomes "07" and "" becomes
            // "00".
            set
            {
                if (value.Length > 2)
                    coachLabel = value.Remove(0, value.Length - 2);
                else
                    coachLabel = value.PadLeft(2, '0');
            }
        }
        public string PlaceLabel
        {
            get
            {
                return placeLabel;
            }
            // Same rule with width four: "12345" becomes "2345" and "12" becomes "0012".
            set
            {
                if (value.Length > 4)
                    placeLabel = value.Remove(0, value.Length - 4);
                else
                    placeLabel = value.PadLeft(4, '0');
            }
        }
        /// <summary>
        /// Each of these looks up its characteristic type in PlaceCharacteristics and returns an
        /// empty string when none matches.
        /// </summary>
        public string SeatDirection { get { return GetPlaceCharacteristic(PlaceCharacteristicType.SeatDirection); } }
        public string SeatPosition { get { return GetPlaceCharacteristic(PlaceCharacteristicType.SeatPosition); } }
        public string SmokingChoice { get {return GetPlaceCharacteristic(PlaceCharacteristicType.SmokingChoice); }}
        public string CoachFalicilities { get { return GetPlaceCharacteristic(PlaceCharacteristicType.CoachFacilities); } }
        public string CoachOrganization { get { return GetPlaceCharacteristic(PlaceCharacteristicType.CoachOrganization); } }
        public string TrainDeck { get { return GetPlaceCharacteristic(PlaceCharacteristicType.TrainDeck); } }
        public List<string> ReferencePassengers { get; set; }
        public List<PlaceCharacteristic> PlaceCharacteristics { get; set; }
        public string AllocationPassengerNumber { get; set; }
        public string SeatCharacteristics { get{return GetSeatCharacteristics();} }
        #endregion Public Properties

        private string GetSeatCharacteristics()
        {
            var seatCharacteristics = string.Empty;
            if (PlaceCharacteristics != null && PlaceCharacteristics.Any())
            {
                foreach (var characteristic in PlaceCharacteristics)
                {
                    // Every value gets a ", " prefix. For "Window" and "Quiet" this builds ",
                    // Window, Quiet", and the trims below leave "Window, Quiet"; an empty or null
                    // list gives "".
                    seatCharacteristics += string.Format(", {0}", characteristic.ValueText); 
                }
            }
            return seatCharacteristics.TrimStart(',').Trim();
        }

        private string GetPlaceCharacteristic(PlaceCharacteristicType characteristic)
        {
            string seatCharacteristic = string.Empty, characteristicValue = characteristic.GetDescription();

            // TypeCode is matched case-insensitively against the text GetDescription returns for
            // the enum value; when several entries match, the first in list order wins.
            if (PlaceCharacteristics != null && PlaceCharacteristics.Any(x => x.TypeCode.Equals(characteristicValue, StringComparison.InvariantCultureIgnoreCase)))
            {
                seatCharacteristic = PlaceCharacteristics.First(x => x.TypeCode.Equals(characteristicValue, StringComparison.InvariantCultureIgnoreCase)).ValueText;
            }
            return seatCharacteristic.TrimStart(',').Trim();
        }
    }
}
