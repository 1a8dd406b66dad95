using System;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Defines a numeric requirement for a particular field.
    /// </summary>
    public class IntegerFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// Gets a value that specifies the maximum number who may share an integer field type.
        /// </summary>
        public int MaximumCount { get; private set; }

        /// <summary>
        /// Gets a value that specifies the minimum number who may share an integer field type.
        /// </summary>
        public int MinimumCount { get; private set; }

        /// <summary>
        /// Gets a value that specifies the range begin number of the integer field type.
        /// </summary>
        public int? RangeBegin { get; private set; }

        /// <summary>
        /// Gets a value that specifies the range end number of the integer field type.
        /// </summary>
        public int? RangeEnd { get; private set; }

        /// <summary>
        /// Gets the field's time unit type.
        /// </summary>
        public TimeUnitType? TimeUnitType { get; private set; }

        /// <summary>
        /// The checks run before any property is assigned, so a bad pair throws ArgumentException
        /// and no instance is produced; equal bounds are allowed, for example 2 and 2.
        /// </summary>
        private IntegerFieldDefinition(RequiredFieldType type, RequirementState required, string condition, Type valueType, int minimumCount, int maximumCount, int? rangeBegin, int? rangeEnd, TimeUnitType? timeUnitType) : base(type, required, condition, valueType)
        {

            ValidateCounts(minimumCount, maximumCount);
            // The range is checked only when both ends are present, so a single open bound is
            // never validated.
            if (rangeBegin.HasValue && rangeEnd.HasValue)
                ValidateRange(rangeBegin.Value, rangeEnd.Value);

            MinimumCount = minimumCount;
            MaximumCount = maximumCount;
            RangeBegin   = rangeBegin;
            RangeEnd     = rangeEnd;
            TimeUnitType = timeUnitType;
        }

        /// <summary>
        /// Creates an instance of IntegerFieldDefinition based on the simple parameters.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="minimumCount"></param>
        /// <param name="maximumCount"></param>
        /// <returns></returns>
        public static IntegerFieldDefinition CreateIntegerFieldDefinition(RequiredFieldType type, bool isRequired, int minimumCount, int maximumCount)
        {
            // The Boolean maps only to Yes or No; Conditional is reached only through the
            // conditional factories, which carry the condition text.
            if (isRequired)
            {
                // The simple overloads pass null range and time unit values, so RangeBegin,
                // RangeEnd and TimeUnitType stay null.
                return new IntegerFieldDefinition(type, RequirementState.Yes, null, typeof(int), minimumCount, maximumCount, null, null, null);
            }

            return new IntegerFieldDefinition(type, RequirementState.No, null, typeof(int), minimumCount, maximumCount, null, null, null);
        }

        /// <summary>
        /// Creates an instance of IntegerFieldDefinition based on all of the parameters.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isRequired"></param>
        /// <param name="minimumCount"></param>
        /// <param name="maximumCount"></param>
        /// <param name="rangeBegin">Specifies the starting range number of the integer field type.</param>
        /// <param name="rangeEnd">Specifies the ending range number of the integer field type.</param>
        /// <returns></returns>
        public static IntegerFieldDefinition CreateIntegerFieldDefinition(RequiredFieldType type, bool isRequired, int minimumCount, int maximumCount, int rangeBegin, int rangeEnd, TimeUnitType timeUnitType)
        {
            if (isRequired)
            {
                return new IntegerFieldDefinition(type, RequirementState.Yes, null, typeof(int), minimumCount, maximumCount, rangeBegin, rangeEnd, timeUnitType);
            }

            return new IntegerFieldDefinition(type, RequirementState.No, null, typeof(int), minimumCount, maximumCount, rangeBegin, rangeEnd, timeUnitType);
        }

        /// <summary>
        /// Creates an instance of IntegerFieldDefinition based on the simple parameters.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="condition"></param>
        /// <param name="minimumCount"></param>
        /// <param name="maximumCount"></param>
        /// <returns></returns>
        public static IntegerFieldDefinition CreateConditionalIntegerFieldDefinition(RequiredFieldType type, string condition, int minimumCount, int maximumCount)
        {
            // The condition string is passed through unchecked, so null or empty text is stored as
            // given.
            return new IntegerFieldDefinition(type, RequirementState.Conditional, condition, typeof(int), minimumCount, maximumCount, null, null, null);
        }

        /// <summary>
        /// Creates an instance of IntegerFieldDefinition based on all of the parameters.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="condition"></param>
        /// <param name="minimumCount"></param>
        /// <param name="maximumCount"></param>
        /// <param name="rangeBegin">Specifies the starting range number of the integer field type.</param>
        /// <param name="rangeEnd">Specifies the ending range number of the integer field type.</param>
        /// <returns></returns>
        public static IntegerFieldDefinition CreateConditionalIntegerFieldDefinition(RequiredFieldType type, string condition, int minimumCount, int maximumCount, int rangeBegin, int rangeEnd, TimeUnitType timeUnitType)
        {
            return new IntegerFieldDefinition(type, RequirementState.Conditional, condition, typeof(int), minimumCount, maximumCount, rangeBegin, rangeEnd, timeUnitType);
        }

        private static void ValidateCounts(int minimumCount, int maximumCount)
        {
            // Only the order is checked, not the sign, so a minimum of -1 with a maximum of 0
            // passes.
            if (minimumCount > maximumCount)
            {
                throw new ArgumentException(string.Format("The MinimumCount of '{0}' is greater than the MaximumCount of '{1}', which is invalid.",
                                                            minimumCount.ToString(), maximumCount.ToString()));
            }
        }

        private static void ValidateRange(int rangeBegin, int rangeEnd)
        {
            // The range is inclusive-friendly: begin 5 with end 5 passes, and only begin 6 with
            // end 5 throws.
            if (rangeBegin > rangeEnd)
            {
                throw new ArgumentException(string.Format("The RangeBegin of '{0}' is greater than the RangeEnd of '{1}', which is invalid.",
                                                            rangeBegin.ToString(), rangeEnd.ToString()));
            }
        }
    }
}
