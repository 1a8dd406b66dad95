/*
 * Maps a short language code to the name of a view-trip language resource key. A code with no
 * mapping, including a differently cased one such as "EN", is returned unchanged.
 */
namespace Fenvato.Smartpoint.Helpers.LanguageViewTrip
{
    public static class LanguageViewTripHelper
    {
        public static string GetLanguageToViewTrip(string language)
        {
            string languageResource = string.Empty;

            switch (language)
            {
                case "en":
                    languageResource = "VIEWTRIP_LANGUAGE_EN";
                    break;
                case "es":
                    languageResource = "VIEWTRIP_LANGUAGE_ES";
                    break;
                case "fr":
                    languageResource = "VIEWTRIP_LANGUAGE_FR";
                    break;
                case "ru":
                    languageResource = "VIEWTRIP_LANGUAGE_RU";
                    break;
                case "zh-cn":
                    languageResource = "VIEWTRIP_LANGUAGE_ZH";
                    break;
                default:
                    // An unmapped code passes through as is, so callers receive either a resource
                    // key name or the original code; a null language also returns null.
                    languageResource = language;
                    break;
            }

            return languageResource;
        }
    }
}
