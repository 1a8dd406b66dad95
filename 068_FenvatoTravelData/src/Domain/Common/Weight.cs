/*
 * Stores an unchecked float weight together with its unit, both fixed at construction.
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Common
{
    public class Weight
    {
        #region construction

        /// <summary>
        /// A weight created without a unit is tagged WeightUnitType.Unknown.
        /// </summary>
        public Weight(float value)
            : this(value, WeightUnitType.Unknown)
        {
        }

        public Weight(float value, WeightUnitType weightUnitType)
        {
            Value = value;
            Unit = weightUnitType;
        }

        #endregion

        #region public properties

        public float Value { get; private set; }

        public WeightUnitType Unit { get; private set; }

        #endregion

    }
}
