using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// A grouping of <see cref="Seat">Seats</see> that lies perpendicular across the aircraft.
    /// </summary>
    public class Row : ICloneable
    {
        /// <summary>
        /// The read-only wrappers and the lists behind them are created lazily together, so
        /// Characteristics and Seats return views of the live lists and later additions show
        /// through them.
        /// </summary>
        private ReadOnlyCollection<Characteristic> _readOnlyCharacteristics;
        private List<Characteristic> _underlyingCharacteristics;
        private ReadOnlyCollection<Seat> _readOnlySeats;
        private List<Seat> _underlyingSeats;

        /// <summary>
        /// Not to be confused with seat attributes, this allows for additional items beyond aisle and window.
        /// </summary>
        private List<Characteristic> UnderlyingCharacteristics
        {
            // Every access goes through the initializer, so the backing list is never observed as
            // null.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCharacteristics, ref _readOnlyCharacteristics);
                return _underlyingCharacteristics;
            }
        }

        /// <summary>
        /// The seats contained within the row.
        /// </summary>
        private List<Seat> UnderlyingSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeats, ref _readOnlySeats);
                return _underlyingSeats;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Row class.
        /// </summary>
        /// <param name="number">The row identifier defined by the user such as 1, 10, 100, etc.</param>
        public Row(int number)
        {
            Number = number;
        }

        /// <summary>
        /// The row identifier defined by the user such as 1, 10, 100, etc.
        /// </summary>
        public int Number { get; private set; }

        /// <summary>
        /// Not to be confused with seat attributes, this allows for additional items beyond aisle and window.
        /// </summary>
        public ReadOnlyCollection<Characteristic> Characteristics
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCharacteristics, ref _readOnlyCharacteristics);
                return _readOnlyCharacteristics;
            }
        }

        /// <summary>
        /// The seats contained within the row.
        /// </summary>
        public ReadOnlyCollection<Seat> Seats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSeats, ref _readOnlySeats);
                return _readOnlySeats;
            }
        }

        /// <summary>
        /// The traveler to which the row (seat number) is assigned.
        /// </summary>
        public string TravelerReference { get; internal set; }

        /// <summary>
        /// Adds a <see cref="Characteristic">Characteristic</see>.
        /// </summary>
        /// <param name="characteristic">The characteristic to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string if a new row is not needed.</returns>
        public string AddCharacteristic(Characteristic characteristic)
        {
            // A single add counts as 1 against the cap of 400. When the cap would be exceeded,
            // nothing is added and the message is returned instead of an exception.
            Verify.ArgumentIsNotNull("characteristic", characteristic);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCharacteristics, string.Empty, "Characteristic", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingCharacteristics.Add(characteristic);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a <see cref="Characteristic">Characteristic</see>.
        /// </summary>
        /// <param name="characteristics">The characteristics to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string if a new row is not needed.</returns>
        public string AddCharacteristic(ICollection<Characteristic> characteristics)
        {
            Verify.ArgumentIsNotNull("characteristics", characteristics);
            // The whole batch is checked against the cap of 400 before anything is added, so the
            // collection is either added in full or left unchanged. An empty collection always
            // passes and adds nothing.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCharacteristics, string.Empty, "Characteristic", characteristics.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingCharacteristics.AddRange(characteristics);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a <see cref="Seat">Seat</see>.
        /// </summary>
        /// <param name="seat">The seat to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string if a new seat is not needed.</returns>
        public string AddSeat(Seat seat)
        {
            Verify.ArgumentIsNotNull("seat", seat);
            // Seats per row are capped at 400 in the same way as characteristics; callers must
            // check the returned string, because a rejected add does not throw.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingSeats, string.Empty, "Seat", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingSeats.Add(seat);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a <see cref="Seat">Seat</see>.
        /// </summary>
        /// <param name="seats">The seats to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string if a new seat is not needed.</returns>
        public string AddSeat(ICollection<Seat> seats)
        {
            Verify.ArgumentIsNotNull("seats", seats);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingSeats, string.Empty, "Seat", seats.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingSeats.AddRange(seats);
            }
            return errorMessage;
        }

        /// <summary>
        /// Creates a copy of the row.
        /// </summary>
        /// <returns>A new copy of the row with only the collections being by reference.</returns>
        public object Clone()
        {
            // A shallow copy: the clone shares the backing lists and read-only wrappers, so seats
            // or characteristics added to either row appear in both.
            object clone = MemberwiseClone();
            return clone;
        }
    }
}
