/*
 * Error categories with implicit values from zero. Unknown is the default, so an exception whose
 * category is never set reports Unknown.
 */
namespace Fenvato.Core.Exceptions
{
    public enum SmartpointExceptionType
    {
        Unknown,
        InvalidParameters,
        ReferencePointNotFound,
        RefineSearchInput,
        NoPropertiesMeetingCriteria,
        SimilarNamesExist,
        PostalCodeWithTravelScreenPrefs,
        DataError,
        SessionError,
        ValidationError,
        ValidityError,
        RateNotAvailable,
        NoRateForGuarantee
    }
}
