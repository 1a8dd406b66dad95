/*
 * Maps a weight unit name to WeightUnitType, ignoring case, so "Kilograms" and "POUNDS" match.
 * Abbreviations such as "kg" give Unknown. Null or empty input is checked by Verify before ToLower
 * is reached.
 */
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class WeightUnitTypeConverter
    {
        public static WeightUnitType ToWeightUnitType(string weightUnitTypeValue)
        {
            Verify.ArgumentIsNotNullOrEmpty(nameof(weightUnitTypeValue), weightUnitTypeValue);

            switch(weightUnitTypeValue.ToLower())
            {
                case "kilograms":
                    return WeightUnitType.Kilograms;
                case "pounds":
                    return WeightUnitType.Pounds;
                default:
                    return WeightUnitType.Unknown;
            }
        }
    }
}
