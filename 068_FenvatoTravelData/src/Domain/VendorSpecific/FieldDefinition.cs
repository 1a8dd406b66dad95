using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Represents a field that has information about whether the field is required or not
    /// </summary>
    /// <remarks>
    /// FieldDefinition is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class FieldDefinition
    {
        /// <summary>
        /// Upper bound on possible values, applied to add, insert and batch add alike.
        /// </summary>
        private const int _maximumPossibleValues = 999;

        /// <summary>
        /// Create a new field definition info
        /// </summary>
        /// <param name="type">Type of information required</param>        
        /// <param name="required">Determines whether the field is required, not required, or conditionally required</param>
        /// <param name="condition">Condition string to indicate when it is required (ex: 'One passenger is required per SSR message.')</param>
        /// <param name="valueType">Type of value found for possible values. If null then value type defaults to typeof(string)</param>
        public FieldDefinition(RequiredFieldType type, RequirementState required, string condition, Type valueType)
        {
            Type = type;
            Required = required;

            // A null valueType keeps the field initialiser's default of string.
            if (valueType != null)
            {
                _valueType = valueType;
            }

            Condition = condition;
        }

        // Support two settings, one with a backing list, and one with a read-only list. Any call to get returns the read-only list
        private List<NameValueInfo> _underlyingPossibleValues;
        private List<NameValueInfo> UnderlyingPossibleValues
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPossibleValues, ref _readOnlyPossibleValues);
                return _underlyingPossibleValues;
            }
        }

        private ReadOnlyCollection<NameValueInfo> _readOnlyPossibleValues;

        /// <summary>
        /// Type of information required
        /// </summary>
        public RequiredFieldType Type { get; private set; }

        /// <summary>
        /// Default used whenever the constructor receives null.
        /// </summary>
        private Type _valueType = typeof(string);
        /// <summary>
        /// Type of value found for possible values
        /// </summary>
        /// <remarks>
        /// If null is passed to the constructor, defaults to typeof(string) and can't be overridden. Used in conjuction with the 
        /// PossibleValues property to cast values to the correct value type.
        /// </remarks>        
        public Type ValueType
        {
            get
            {
                return _valueType;
            }
            // Derived classes can replace the value type after construction.
            protected set
            {
                _valueType = value;
            }
        }

        /// <summary>
        /// Determines whether the field is required, not required, or conditionally required
        /// </summary>
        public RequirementState Required { get; private set; }

        /// <summary>
        /// Collection of valid values for a particular field
        /// </summary>
        /// <remarks>
        /// Read only when retrieved from the provider        
        /// </remarks>
        public ReadOnlyCollection<NameValueInfo> PossibleValues
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPossibleValues, ref _readOnlyPossibleValues);
                return _readOnlyPossibleValues;
            }
        }

        /// <summary>
        /// Condition string to indicate when it is required (ex: 'One passenger is required per SSR message.')
        /// </summary>
        public string Condition { get; internal set; }

        /// <summary>
        /// Default value to be used if not specified by the caller
        /// </summary>      
        /// <remarks>
        /// Read only when retrieved from the provider         
        /// </remarks>  
        public string DefaultValue { get; internal set; }

        /// <summary>
        /// Additional message associated with the field. Typically used to communicate dependant field filing situations. Not guaranteed to be localized. 
        /// See client form field labels and tooltip recommendations for appropriate use and localization.
        /// </summary>
        /// <remarks>
        /// Read only when retrieved from the provider
        /// </remarks>
        public string AdditionalMessage { get; internal set; }

        /// <summary>
        /// Description of the error that occured if the value is out of bounds, in the wrong format, not specified, etc. Not guaranteed to be localized. 
        /// See client form field labels and tooltip recommendations for appropriate use and localization.
        /// </summary>
        /// <remarks>
        /// Read only when retrieved from the provider
        /// </remarks>
        public string ErrorMessage { get; internal set; }

        /// <summary>
        /// Recommended visible label for client use
        /// </summary>
        public string CustomLabel { get; internal set; }

        /// <summary>
        /// Create a new field definition info with a specific required state
        /// </summary>
        /// <param name="type">Type of information required</param>
        /// <param name="isRequired">Determines if it is required</param>
        public static FieldDefinition CreateFieldDefinition(RequiredFieldType type, bool isRequired)
        {
            if (isRequired)
            {
                return new FieldDefinition(type, RequirementState.Yes, null, null);
            }
            return new FieldDefinition(type, RequirementState.No, null, null);
        }
        
        /// <summary>
        /// Create a new field definition info with a specific required state and value type
        /// </summary>
        /// <param name="type">Type of information required</param>
        /// <param name="isRequired">Determines if it is required</param>
        /// <param name="valueType">Type of value found for possible values</param>
        public static FieldDefinition CreateFieldDefinition(RequiredFieldType type, bool isRequired, Type valueType)
        {
            // This overload requires an explicit value type; use the other overload to take the
            // string default.
            Verify.ArgumentIsNotNull("valueType", valueType);
            
            if (isRequired)
            {
                return new FieldDefinition(type, RequirementState.Yes, null, valueType);
            }
            return new FieldDefinition(type, RequirementState.No, null, valueType);
        }

        /// <summary>
        /// Create a new field definition info with conditional required state and condition
        /// </summary>
        /// <param name="type">Type of information required</param>        
        /// <param name="condition">Condition string to indicate when it is required (ex: 'One passenger is required per SSR message.')</param>
        public static FieldDefinition CreateConditionalFieldDefinition(RequiredFieldType type, string condition)
        {
            Verify.ArgumentIsNotNullOrEmpty("condition", condition);

            return new FieldDefinition(type, RequirementState.Conditional, condition, null);
        }

        /// <summary>
        /// Create a new field definition info with a Prohibited required state
        /// </summary>
        /// <param name="type">Type of information required</param>
        public static FieldDefinition CreateProhibitedFieldDefinition(RequiredFieldType type)
        {
            // Prohibited fields always get a bool value type, unlike the other factories which
            // default to string.
            return new FieldDefinition(type, RequirementState.Prohibited, null, typeof(bool));
        }

        /// <summary>
        /// Add a possible value pair to an object
        /// </summary>
        /// <param name="possibleValue">PossibleValue to add</param>
        /// <returns>an error message if the value pair could not be added, otherwise an empty string</returns>
        public string AddPossibleValue(NameValueInfo possibleValue)
        {
            Verify.ArgumentIsNotNull("possibleValue", possibleValue);
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingPossibleValues, string.Empty, "PossibleValue", 1, _maximumPossibleValues);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingPossibleValues.Add(possibleValue);
            }

            return result;
        }

        /// <summary>
        /// Insert a possible value pair to an object
        /// </summary>
        /// <param name="possibleValue">PossibleValue to add</param>
        /// <param name="position">Where to insert in the list</param>
        /// <returns>an error message if the value pair could not be added, otherwise an empty string</returns>
        public string InsertPossibleValue(NameValueInfo possibleValue, int position)
        {
            // The bounds check runs before the null check, and position equal to Count is refused,
            // so insert cannot append and always fails on an empty list; use AddPossibleValue
            // there.
            if (position < 0 || position >= UnderlyingPossibleValues.Count)
            {
                return "Position is out of bounds";
            }
            Verify.ArgumentIsNotNull("possibleValue", possibleValue);
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingPossibleValues, string.Empty, "PossibleValue", 1, _maximumPossibleValues);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingPossibleValues.Insert(position, possibleValue);
            }

            return result;
        }

        /// <summary>
        /// Add a collection of possible value pairs to an object
        /// </summary>
        /// <param name="possibleValues">Possible value pairs to add</param>
        /// <returns>an error message if the value pairs could not be added, otherwise an empty string</returns>
        public string AddPossibleValue(ICollection<NameValueInfo> possibleValues)
        {
            Verify.ArgumentIsNotNull("possibleValues", possibleValues);
            // The whole batch is counted first, so either every value is added or none.
            var result = ValidationHelper.ValidateMaximumInCollection(UnderlyingPossibleValues, string.Empty, "PossibleValue", possibleValues.Count, _maximumPossibleValues);
            if (string.IsNullOrEmpty(result))
            {
                UnderlyingPossibleValues.AddRange(possibleValues);
            }

            return result;
        }

        /// <summary>
        /// Clear stored possible values.
        /// </summary>
        internal void ClearPossibleValues()
        {
            // Clears the underlying list, so the read-only PossibleValues view also shows empty.
            UnderlyingPossibleValues.Clear();
        }
    }
}
