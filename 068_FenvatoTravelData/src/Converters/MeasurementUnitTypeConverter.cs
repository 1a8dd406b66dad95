/*
 * Parses a unit name into MeasurementUnitType after passing the argument to Verify and
 * lower-casing it, so "Meter" and "METER" match alike.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class MeasurementUnitTypeConverter
    {
        public static MeasurementUnitType ToMeasurementUnitType(string measurementUnitTypeValue)
        {
            Verify.ArgumentIsNotNullOrEmpty("measurementUnitTypeValue", measurementUnitTypeValue);
            // Only the singular names match, so "meters" or "cm" reach the default.
            switch(measurementUnitTypeValue.ToLower())
            {
                case "centimeter":
                    return MeasurementUnitType.Centimeter;
                case "foot":
                    return MeasurementUnitType.Foot;
                case "inch":
                    return MeasurementUnitType.Inch;
                case "meter":
                    return MeasurementUnitType.Meter;
                case "millimeter":
                    return MeasurementUnitType.Millimeter;
                case "yard":
                    return MeasurementUnitType.Yard;
                // Unmatched names become Inch, the same result as "inch", instead of raising an
                // error.
                default:
                    return MeasurementUnitType.Inch;
            }
        }
    }
}
