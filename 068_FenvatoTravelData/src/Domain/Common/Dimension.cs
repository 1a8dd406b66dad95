#region Namespace Declarations

using System;
using Fenvato.TravelData.Domain.Enumerations;

#endregion

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents a single dimension of a piece of baggage
    /// </summary>
    public class Dimension
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type of dimension, i.e. height,width,depth,weights</param>
        /// <param name="unit">The unit that this dimension is measured in</param>
        /// <param name="value">Value of the dimension</param>
        public Dimension(DimensionType type, MeasurementUnitType unit, float value)
        {
            // Zero and negative values are rejected for every dimension type, not just length,
            // width and height, so a weight of 0 cannot be created either.
            if (value <= 0)
            {
                throw new ArgumentException("Cannot create a dimension that has a zero or negative value (for length, width or height).");
            }

            // Type, unit and value are fixed here because all three setters are private.
            Type = type;
            Unit = unit;
            Value = value;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets Type
        /// </summary>
        public DimensionType Type { get; private set; }

        /// <summary>
        /// Gets Unit
        /// </summary>
        public MeasurementUnitType Unit { get; private set; }

        /// <summary>
        /// Gets Value
        /// </summary>
        public float Value { get; private set; }

        #endregion
    }
}
