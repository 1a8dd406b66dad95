namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Container for all the model information about a rail segment
    /// </summary>
    [Serializable]
    public class RailSegmentModel : BaseSegmentModel, ICloneable
    {
        /// <summary>
        /// Gets or sets a value indicating whether [cross border].
        /// </summary>
        /// <value>
        /// <c>true</c> if [cross border]; otherwise, <c>false</c>.
        /// </value>
        public bool CrossBorder { get; set; }

        /// <summary>
        /// Gets or sets the train number.
        /// </summary>
        /// <value>
        /// The train number.
        /// </value>
        public string TrainNumber { get; set; }

        /// <summary>
        /// Gets or sets the type of the train service.
        /// </summary>
        /// <value>
        /// The type of the train service.
        /// </value>
        public TrainServiceTypeModel TrainServiceType { get; set; }

        /// <summary>
        /// Gets or sets the fares per passenger.
        /// </summary>
        /// <value>
        /// The fares per passenger.
        /// </value>
        public List<RailFareModel> FaresPerPassenger { get; set; }

        /// <summary>
        /// Gets or sets the extra PNR.
        /// </summary>
        /// <value>
        /// The extra PNR.
        /// </value>
        public string ExtraPnr { get; set; }
    }
}
