/*
 * Address part of the search parameters: settable fields, read-only values such as
 * FormattedPostalCode and HasReferencePoint, a clone, and a map address string.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IAddressParameters
    {
        string AddressLine { get; set; }
        string BaseAddress { get; }
        string City { get; set; }
        string CityCode { get; set; }
        string CountryCode { get; set; }
        bool IsAddressDefined { get; set; }
        bool IsSimilarNamesSearch { get; set; }
        string PostalCode { get; set; }
        string FormattedPostalCode { get; }
        string ReferencePoint { get; set; }
        string SearchLocationCode { get; set; }
        string SearchReferencePoint { get; }
        string SimilarPlacesName { get; set; }
        string State { get; set; }
        string Street { get; set; }
        bool HasReferencePoint { get; }

        /// <summary>
        /// Returns the concrete Domain.AddressParameters, so every implementation must be able to
        /// produce that class.
        /// </summary>
        Domain.AddressParameters Clone();
        string GetMapAddress();
    }
}
