using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents a DateTime type field that has information about whether the field is required or not
    /// </summary>
    /// <remarks>
    /// DateTimeFieldDefinition is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class DateTimeFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// The constructor is private, so instances come only from the factory methods; the dates
        /// are not checked against each other.
        /// </summary>
        DateTimeFieldDefinition(RequiredFieldType type, RequirementState required, string condition, Type valueType, DateTime minimumDate, DateTime maximumDate)
            : base(type, required, condition, valueType)
        {
            MaximumDate = maximumDate;
            MinimumDate = minimumDate;
        }

        /// <summary>
        /// Indicates the latest allowed value
        /// </summary>
        public DateTime MaximumDate { get; private set; }

        /// <summary>
        /// Indicates the earliest allowed value
        /// </summary>
        public DateTime MinimumDate { get; private set; }

        /// <summary>
        /// Create a new date/time field definition info with a specific required state and condition
        /// </summary>
        /// <param name="type">Type of information required</param>
        /// <param name="isRequired">Determines if it is required</param>        
        /// <param name="minimumDate"> Indicates the earliest allowed value</param>
        /// <param name="maximumDate">Indicates the latest allowed value</param>
        public static DateTimeFieldDefinition CreateDateTimeFieldDefinition(RequiredFieldType type, bool isRequired, DateTime minimumDate, DateTime maximumDate)
        {
            // isRequired maps only to Yes or No; use the conditional factory for Conditional.
            if (isRequired)
            {
                return new DateTimeFieldDefinition(type, RequirementState.Yes, null, typeof(DateTime), minimumDate, maximumDate);
            }
            return new DateTimeFieldDefinition(type, RequirementState.No,  null, typeof(DateTime), minimumDate, maximumDate);
        }

        /// <summary>
        /// Create a new date/time field definition info with conditional required state and condition
        /// </summary>
        /// <param name="type">Type of information required</param>        
        /// <param name="condition">Condition string to indicate when it is required (ex: 'One passenger is required per SSR message.')</param>
        /// <param name="minimumDate"> Indicates the earliest allowed value</param>
        /// <param name="maximumDate">Indicates the latest allowed value</param>
        public static DateTimeFieldDefinition CreateConditionalDateTimeFieldDefinition(RequiredFieldType type, string condition, DateTime minimumDate, DateTime maximumDate)
        {
            // A conditional definition without a condition text is rejected, so Condition is never
            // empty for Conditional.
            Verify.ArgumentIsNotNullOrEmpty("condition", condition);

            return new DateTimeFieldDefinition(type, RequirementState.Conditional, condition, typeof(DateTime), minimumDate, maximumDate);
        }
    }
}
