namespace Fenvato.Smartpoint.Calculator.Models
{
    using Fenvato.TravelData;

    /// <summary>
    /// Represents a header line for a Calculator element.
    /// </summary>
    public class CalculatorHeaderLineModel
    {
        /// <summary>
        /// Gets or sets the origin for the trip.
        /// </summary>
        public IataLocation Origin { get; set; }

        /// <summary>
        /// Gets or sets the final destination for the trip.
        /// </summary>
        public IataLocation Destination { get; set; }

        /// <summary>
        /// Gets or sets the amount of stops.
        /// </summary>
        public int Stops { get; set; }

        /// <summary>
        /// Gets or sets the stops description.
        /// </summary>
        public string StopsDescription { get; set; }
    }
}
