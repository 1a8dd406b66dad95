/*
 * Checks that a typed station code matches a configurable regular expression, reporting
 * ErrorMessage when it does not. The rule passes when the value is null, Disabled.Value is true,
 * IsTrainlineStation is set, or the code is empty.
 */
using System.Text.RegularExpressions;
using System.Windows.Controls;

using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpoint.CommonLibrary.Validations;
using Fenvato.Smartpanel.Core.Properties;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Validation
{ 
    public class RailStationModelValidationRule : ValidationRule
    {
        /// <summary>
        /// The constructor sets this to a container holding false, so Validate can read
        /// Disabled.Value without a null check unless null is assigned later.
        /// </summary>
        private BoolContainer disabled;
        private string errorMessage = Resources.THREE_CHARACTER_CITY_CODE_MESSAGE;
        private string regularExpression = string.Empty;

        public RailStationModelValidationRule()
        {
            Disabled = new BoolContainer();
            Disabled.Value = false;
        }

        public string ErrorMessage { get => errorMessage; set => errorMessage = value; }
        public string RegularExpression { get => regularExpression; set => regularExpression = value; }
        public BoolContainer Disabled { get => disabled; set => disabled = value; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // The pattern is rebuilt on every call; with the default empty pattern every code
            // matches, so codes are rejected only once RegularExpression is set. A non-null value
            // that is not an IRailStationModel throws on the cast below.
            var regex = new Regex(RegularExpression);

            if (value != null && !Disabled.Value)
            {
                IRailStationModel railStationModel = (IRailStationModel)value;

                if (!railStationModel.IsTrainlineStation && !string.IsNullOrEmpty(railStationModel.StationCode))
                {
                    if (!regex.IsMatch(railStationModel.StationCode))
                    {
                        return new ValidationResult(false, ErrorMessage);
                    }
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
