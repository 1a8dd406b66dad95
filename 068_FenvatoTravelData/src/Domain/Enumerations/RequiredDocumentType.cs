/*
 * Document requirement rules; Requirement is zero and so the default.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum RequiredDocumentType
    {
        Requirement,

        One,

        FirstAndOneClear,
        
        All
    }
}
