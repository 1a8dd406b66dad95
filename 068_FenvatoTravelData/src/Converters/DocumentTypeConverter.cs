/*
 * Maps a document type name to DocumentType by exact, case-sensitive match on each enumeration
 * member's spelling. Null or empty input gives null, so an absent value stays distinct from an
 * unrecognized one, which comes back as Other.
 */
using Fenvato.TravelData.Domain.Enumerations;


namespace Fenvato.TravelData.Converters
{
    public static class DocumentTypeConverter
    {
        public static DocumentType? ToDocumentType(string documentTypeValue)
        {
            // Only null and empty are filtered here; whitespace such as " " passes on and reaches
            // the default.
            if (string.IsNullOrEmpty(documentTypeValue))
            {
                return null;
            }
            // Matching is case-sensitive, so "passport" does not match "Passport" and becomes
            // Other.
            switch (documentTypeValue)
            {
                case "AlienRegistrationNumber":
                    return DocumentType.AlienRegistrationNumber;
                case "BorderCrossingCard":
                    return DocumentType.BorderCrossingCard;
                case "DriversLicense":
                    return DocumentType.DriversLicense;
                case "InsurancePolicyNumber":
                    return DocumentType.InsurancePolicyNumber;
                case "KnownTravelerNumber":
                    return DocumentType.KnownTravelerNumber;
                case "MilitaryIdentification":
                    return DocumentType.MilitaryIdentification;
                case "NationalIdentityDocument":
                    return DocumentType.NationalIdentityDocument;
                case "Other":
                    return DocumentType.Other;
                case "Passport":
                    return DocumentType.Passport;
                case "PermanentResidentCard":
                    return DocumentType.PermanentResidentCard;
                case "PilotsLicense":
                    return DocumentType.PilotsLicense;
                case "RedressNumber":
                    return DocumentType.RedressNumber;
                case "RefugeeTravelDocument":
                    return DocumentType.RefugeeTravelDocument;
                case "TaxExemptNumber":
                    return DocumentType.TaxExemptNumber;
                case "VaccinationCertificate":
                    return DocumentType.VaccinationCertificate;
                case "VehicleRegistrationLicenseNumber":
                    return DocumentType.VehicleRegistrationLicenseNumber;
                case "Visa":
                    return DocumentType.Visa;
                // Unrecognized names collapse to Other, so once a value is parsed, a literal
                // "Other" cannot be told apart from an unknown name.
                default:
                    return DocumentType.Other;
            }
        }
    }
}
