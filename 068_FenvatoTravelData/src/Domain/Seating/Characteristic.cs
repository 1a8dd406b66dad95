using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// Characterizes travel operator equipment or accomodations, seats or responsibilities.
    /// </summary>
    public class Characteristic
    {
        /// <summary>
        /// Initializes a new instance of the Characteristic class.
        /// </summary>
        /// <param name="characteristicType">The unique type for this characteristic.</param>
        public Characteristic(string characteristicType)
        {
            // Only Type is set here; PositionType and RowLocationType keep their enum defaults
            // until internal code sets them.
            Type = characteristicType;
        }

        /// <summary>
        /// Initializes a new instance of the Characteristic class.
        /// </summary>
        /// <param name="characteristicType">The unique type for this characteristic.</param>
        /// <param name="positionType">The position of the characteristic.</param>
        /// <param name="rowLocationType">The position of the characteristic.</param>
        public Characteristic(string characteristicType, SeatRowLocationType positionType, RowLocationType rowLocationType)
        {
            // The same string is the characteristic type in both constructors; the two enums add
            // where in the row it applies.
            Type = characteristicType;
            PositionType = positionType;
            RowLocationType = rowLocationType;
        }

        /// <summary>
        /// The unique type for this characteristic.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The position of the characteristic: Aisle, Left, MiddleLeft, Right, MiddleRight, Window.
        /// </summary>
        public SeatRowLocationType PositionType { get; internal set; }

        /// <summary>
        /// The position of the characteristic: Optional, Set.
        /// </summary>
        public RowLocationType RowLocationType { get; internal set; }
    }
}
