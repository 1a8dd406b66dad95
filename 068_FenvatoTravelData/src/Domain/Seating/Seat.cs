using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// An individual portion of a row that accommodates one passenger.
    /// </summary>
    public class Seat
    {
        /// <summary>
        /// Same lazy list and read-only wrapper pairing as Row; Characteristics and Remarks are
        /// views of the live lists.
        /// </summary>
        private ReadOnlyCollection<Characteristic> _readOnlyCharacteristics;
        private List<Characteristic> _underlyingCharacteristics;
        private ReadOnlyCollection<Remark> _readOnlyRemarks;
        private List<Remark> _underlyingRemarks;

        /// <summary>
        /// Holds all the characteristics that characterize the attributes of a particular seat.
        /// </summary>
        private List<Characteristic> UnderlyingCharacteristics
        {
            // Accessing the list through this property guarantees it is initialized before any
            // add.
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingCharacteristics, ref _readOnlyCharacteristics);
                return _underlyingCharacteristics;
            }
        }

        /// <summary>
        /// Holds the available remarks to be inserted with args sent in (such as Invol remarks).
        /// </summary>
        private List<Remark> UnderlyingRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _underlyingRemarks;
            }
        }

        /// <summary>
        /// Initializes a new instance of the Seat class.
        /// </summary>
        /// <param name="type">SeatType enumeration.  Normal, Stand By, Extra, etc.</param>
        public Seat(SeatType type)
        {
            Type = type;
        }

        /// <summary>
        /// <see cref="SeatType"/> such as Normal, Stand By, Extra.
        /// </summary>
        public SeatType Type { get; private set; }

        /// <summary>
        /// <see cref="SeatAvailabilityType"/> such as Open, Closed, Blocked, BlockClosed, Lame.
        /// </summary>
        public SeatAvailabilityType? Availability { get; internal set; }

        /// <summary>
        /// The base price.
        /// </summary>
        public Amount BasePrice { get; internal set; }

        /// <summary>
        /// Characterizes seat attributes such as window, left, aisle, Extra legroom, etc.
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
        /// The total price.
        /// </summary>
        public Amount TotalPrice { get; internal set; }

        /// <summary>
        /// The approximate price.
        /// </summary>
        public Amount ApproximatePrice { get; internal set; }

        /// <summary>
        /// Provides the infonumber to associate a payment with this seat during payment features.
        /// </summary>
        public string InfoReference { get; internal set; }

        /// <summary>
        /// True if paid, false if not.
        /// </summary>
        public bool? IsPaid { get; internal set; }

        /// <summary>
        /// The number of the seat.
        /// </summary>
        public string Number { get; internal set; }

        /// <summary>
        /// The optional service reference.
        /// </summary>
        public string OptionalServiceReference { get; internal set; }

        /// <summary>
        /// Contains characteristics about a given seat.
        /// </summary>
        public SeatInfo SeatInformation { get; internal set; }

        /// <summary>
        /// A collection of <see cref="Remark">Remarks</see>.
        /// </summary>
        public ReadOnlyCollection<Remark> Remarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRemarks, ref _readOnlyRemarks);
                return _readOnlyRemarks;
            }
        }

        /// <summary>
        /// Adds a <see cref="Characteristic">Characteristic</see>.
        /// </summary>
        /// <param name="characteristic">The characteristic to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string.</returns>
        public string AddCharacteristic(Characteristic characteristic)
        {
            Verify.ArgumentIsNotNull("characteristic", characteristic);
            // Capped at 400 characteristics per seat. When the cap would be exceeded, nothing is
            // added and the error message is returned.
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
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string.</returns>
        public string AddCharacteristic(ICollection<Characteristic> characteristics)
        {
            Verify.ArgumentIsNotNull("characteristics", characteristics);
            // The batch is checked by its count up front, so either every item is added or none
            // is.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingCharacteristics, string.Empty, "Characteristic", characteristics.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingCharacteristics.AddRange(characteristics);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a <see cref="Remark">Remark</see>.
        /// </summary>
        /// <param name="remark">The remark to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string if a new row is not needed.</returns>
        public string AddRemark(Remark remark)
        {
            Verify.ArgumentIsNotNull("remark", remark);
            // Remarks share the same cap of 400 and the same rule of returning a message rather
            // than throwing.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, string.Empty, "Remark", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingRemarks.Add(remark);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a <see cref="Remark">Remark</see>.
        /// </summary>
        /// <param name="remarks">The remarks to add.</param>
        /// <returns>The error message if the NumberAllowed is exceeded, otherwise an empty string.</returns>
        public string AddRemark(ICollection<Remark> remarks)
        {
            Verify.ArgumentIsNotNull("remarks", remarks);
            // An empty input passes the check and adds nothing.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingRemarks, string.Empty, "Remark", remarks.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingRemarks.AddRange(remarks);
            }
            return errorMessage;
        }
    }
}
