/*
 * Parses a dimension name into DimensionType regardless of letter case, so "Height", "HEIGHT" and
 * "height" all give Height. The argument is passed to Verify before it is lowered, and any other
 * text gives Unknown.
 */
using System;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;
namespace Fenvato.TravelData.Converters
{
    public static class DimensionTypeConverter
    {
        public static DimensionType ToDimensionType(string dimensionTypeValue)
        {
            Verify.ArgumentIsNotNullOrEmpty("dimensionTypeValue", dimensionTypeValue);
            switch(dimensionTypeValue.ToLower())
            {
                case "height":
                    return DimensionType.Height;
                case "length":
                    return DimensionType.Length;
                case "width":
                    return DimensionType.Width;
                default:
                    return DimensionType.Unknown;
            }
        }
    }
}
