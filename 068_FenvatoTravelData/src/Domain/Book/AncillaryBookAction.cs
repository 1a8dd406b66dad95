using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Book
{
    /// <summary>
    /// Defines an Ancillary action within a Booking request.
    /// </summary>
    public class AncillaryBookAction
    {
        #region Data Members

        /// <summary>
        /// Unlike the derived modify action, this class places no size limit on its lists; every
        /// add here succeeds once the argument is non-null.
        /// </summary>
        private ReadOnlyCollection<OptionalService> _readOnlyOptionalServices;
        private ReadOnlyCollection<AirFreeSeat> _readOnlyFreeSeats;

        private List<OptionalService> _underlyingOptionalServices;
        private List<AirFreeSeat> _underlyingFreeSeats;

        #endregion Data Members

        #region Properties

        private List<OptionalService> UnderlyingOptionalServices
        {
            get
            {
                // Creates the list and its read-only view together on first access so the public
                // property always reflects added services.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _underlyingOptionalServices;
            }
        }
        private List<AirFreeSeat> UnderlyingFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFreeSeats, ref _readOnlyFreeSeats);
                return _underlyingFreeSeats;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AncillaryBookAction"/> class.
        /// </summary>
        public AncillaryBookAction(BookingActionType bookingActionType)
        {
            // The action type is fixed at construction and cannot be changed afterwards.
            Type = bookingActionType;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets the type of the Ancillary action.
        /// </summary>
        public BookingActionType Type { get; private set; }

        /// <summary>
        /// Gets a read-only list of all OptionalServices.
        /// </summary>
        public ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingOptionalServices, ref _readOnlyOptionalServices);
                return _readOnlyOptionalServices;
            }
        }

        /// <summary>
        /// Gets a read-only list of all air free seats.
        /// </summary>
        public ReadOnlyCollection<AirFreeSeat> AirFreeSeats
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFreeSeats, ref _readOnlyFreeSeats);
                return _readOnlyFreeSeats;
            }
        }

        /// <summary>
        /// Adds a optional service
        /// </summary>
        /// <param name="optionalService">The optional service</param>
        public string AddOptionalService(OptionalService optionalService)
        {
            Verify.ArgumentIsNotNull("optionalService", optionalService);

            // No count check is made, so this always returns an empty string; the string return
            // keeps the signature consistent with the limited add methods.
            UnderlyingOptionalServices.Add(optionalService);

            return string.Empty;
        }

        /// <summary>
        /// Adds a list of optional service
        /// </summary>
        /// <param name="optionalServices">The list of optional services</param>
        public string AddOptionalService(ICollection<OptionalService> optionalServices)
        {
            Verify.ArgumentIsNotNull("optionalServices", optionalServices);

            // An empty collection is accepted and adds nothing; null elements inside it are not
            // filtered out.
            UnderlyingOptionalServices.AddRange(optionalServices);

            return string.Empty;
        }

        /// <summary>
        /// Adds a freeSeat
        /// </summary>
        /// <param name="freeSeat"></param>
        public string AddFreeSeat(AirFreeSeat freeSeat)
        {
            Verify.ArgumentIsNotNull("freeSeat", freeSeat);

            // Free seats are likewise unlimited and duplicates are not checked.
            UnderlyingFreeSeats.Add(freeSeat);

            return string.Empty;
        }

        /// <summary>
        /// Adds a list of free seats
        /// </summary>
        /// <param name="freeSeats"></param>
        public string AddFreeSeat(ICollection<AirFreeSeat> freeSeats)
        {
            Verify.ArgumentIsNotNull("freeSeats", freeSeats);

            // The batch is appended in the given order with no size or content checks.
            UnderlyingFreeSeats.AddRange(freeSeats);

            return string.Empty;
        }

        #endregion Methods
    }
}
