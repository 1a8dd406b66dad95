/*
 * Kinds of identity and travel documents. Other is declared first, so it is the zero value an
 * unset field holds. The rest take numbers in declared order, so inserting a member above another
 * shifts the numeric value of every later one.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum DocumentType
    {
        /// <summary>
        /// Default value for Type of unknown document.
        /// </summary>
        Other,

        Visa,

        Passport,

        DriversLicense,

        NationalIdentityDocument,

        VaccinationCertificate,

        AlienRegistrationNumber,

        InsurancePolicyNumber,

        TaxExemptNumber,

        VehicleRegistrationLicenseNumber,

        BorderCrossingCard,

        RefugeeTravelDocument,

        PilotsLicense,

        PermanentResidentCard,

        RedressNumber,

        KnownTravelerNumber,

        MilitaryIdentification,

        SecureFlightInfo
    }
}
