/*
 * Turns a document requirement name into RequiredDocumentType by exact, case-sensitive match. Null
 * or empty gives null, and the four known names give their own value. Any other text, such as
 * "all" or "ONE", falls back to One.
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Converters
{
    public static class RequiredDocumentTypeConverter
    {
        public static RequiredDocumentType? ToRequiredDocumentType(string requiredDocumentTypeValue)
        {
            if (string.IsNullOrEmpty(requiredDocumentTypeValue))
            {
                return null;
            }

            switch (requiredDocumentTypeValue)
            {
                case "All":
                    return RequiredDocumentType.All;
                case "FirstAndOneClear":
                    return RequiredDocumentType.FirstAndOneClear;
                case "One":
                    return RequiredDocumentType.One;
                case "Requirement":
                    return RequiredDocumentType.Requirement;
                default:
                    return RequiredDocumentType.One;
            }
        }
    }
}
