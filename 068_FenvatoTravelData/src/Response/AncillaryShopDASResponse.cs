#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Fenvato.TravelData.Domain;
using Fenvato.TravelData.Domain.Services;

#endregion

namespace Fenvato.TravelData.Response
{
    using OptionalService = Fenvato.TravelData.Domain.Services.OptionalService;
    /// <summary>
    /// The AncillaryShopDASResponse type
    /// Used to return the DAS AirSegments as OptionalServices
    /// </summary>
    public class AncillaryShopDASResponse : AncillaryShopResponse
    {
        #region Public Members

        /// <summary>
        /// Gets or sets the AncillaryShopResponse.
        /// </summary>
        /// <value>The AncillaryShopResponse.</value>
        public AncillaryShopResponse AncillaryShopResponse { get; internal set; }

        /// <summary>
        /// Gets or sets the selected DAS AirSegments.
        /// </summary>
        /// <value>The DAS selected AirSegments.</value>
        public IEnumerable<AirSegment> DASSelectedAirSegments { get; internal set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of the <see cref="AncillaryShopDASResponse"/> type.
        /// </summary>
        /// <param name="ancillaryShopResponse">The AncillaryShopResponse.</param>
        /// <param name="selectedSegments">The AirSegments.</param>
        public AncillaryShopDASResponse(AncillaryShopResponse ancillaryShopResponse, IEnumerable<AirSegment> selectedSegments)
        {
            if (ancillaryShopResponse == null || selectedSegments == null)
            {
                // A single exception covers both arguments and does not say which one was null.
                throw new ArgumentNullException();
            }

            AncillaryShopResponse = ancillaryShopResponse;
            DASSelectedAirSegments = selectedSegments;
        }

        #endregion

        #region Private Members

        private ReadOnlyCollection<AirSegment> _readOnlyDASSelectedAirSegments;
        private ReadOnlyCollection<OptionalService> _readOnlyDASOptionalServices;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Air Segments.
        /// </summary>
        /// <value>The Air Segments.</value>
        public override ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                // The filtered list is built on first read and then cached, so later changes to
                // DASSelectedAirSegments are not reflected. It keeps the order of
                // AncillaryShopResponse.AirSegments and matches segments through Equals.
                return _readOnlyDASSelectedAirSegments ?? (_readOnlyDASSelectedAirSegments =
                    new ReadOnlyCollection<AirSegment>(
                        AncillaryShopResponse.AirSegments
                            .Where(seg => DASSelectedAirSegments.Any(dasSeg => dasSeg.Equals(seg))).ToList()));
            }
        }

        /// <summary>
        /// Gets the Optional Services.
        /// </summary>
        /// <value>The Optional Services.</value>
        public override ReadOnlyCollection<OptionalService> OptionalServices
        {
            get
            {
                // For the below logic assume only one selected service exists and multiple sSegments exist
                if (_readOnlyDASOptionalServices == null)
                {
                    // This is a deferred query, so it is re-run for every service data entry
                    // checked below.
                    var dasSegments = DASSelectedAirSegments.Select(x => x.SegmentNumber);
                    // A service is kept if any of its service data references a selected segment
                    // number. For example, with segments 1 and 3 selected, a service referencing
                    // "2" and "3" is kept. A reference that cannot convert to an integer makes
                    // Convert.ToInt32 throw while the list is being built.
                    var optionalServices =
                        AncillaryShopResponse.OptionalServices.Where(
                                x =>
                                    x.ServiceDatas.Any(
                                        sd => dasSegments.Any(segno => System.Convert.ToInt32(sd.AirSegmentReference) == segno)));
                    // The result is cached, so later reads return the same collection even if the
                    // wrapped response changes.
                    _readOnlyDASOptionalServices =
                        new ReadOnlyCollection<OptionalService>(new List<OptionalService>(optionalServices));
                }

                return _readOnlyDASOptionalServices;
            }
        }

        /// <summary>
        /// Gets the Passengers.
        /// </summary>
        /// <value>The Passengers.</value>
        public override ReadOnlyCollection<Person> Passengers
        {
            get
            {
                // Passengers are passed through from the wrapped response without any filtering or
                // caching.
                return AncillaryShopResponse.Passengers;
            }
        }

        #endregion
    }
}
