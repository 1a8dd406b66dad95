/*
 * Parses a level name into LevelType by exact, case-sensitive match. Null or empty input gives
 * null. Any other unmatched text, such as "required", gives Unknown, the same as the literal
 * "Unknown".
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Converters
{
    public static class LevelTypeConverter
    {
        public static LevelType? ToLevelType(string levelTypeValue)
        {
            if (string.IsNullOrEmpty(levelTypeValue))
            {
                return null;
            }
            switch (levelTypeValue)
            {
                case "API_Supported":
                    return LevelType.API_Supported;
                case "Required":
                    return LevelType.Required;
                case "Supported":
                    return LevelType.Supported;
                case "Unknown":
                    return LevelType.Unknown;
                default:
                    return LevelType.Unknown;
            }
        }
    }
}
