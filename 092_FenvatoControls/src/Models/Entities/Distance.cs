/*
 * Pairs a decimal distance with a unit string for display.
 */
namespace Fenvato.Controls.Models.Entities
{
    public class Distance
    {
        public Distance(decimal distance, string unit)
        {
            Value = distance;
            Unit = unit;
        }

        /// <summary>
        /// Rebuilt on each read, formatting Value with the current culture; e.g. 2.5 and "km" give
        /// "2.5 km" where the decimal separator is a point.
        /// </summary>
        public string FullValue => $"{Value} {Unit}";

        /// <summary>Gets or sets unit.</summary>
        public string Unit { get; set; }

        public decimal Value { get; set; }

        public override string ToString()
        {
            return FullValue;
        }
    }
}
