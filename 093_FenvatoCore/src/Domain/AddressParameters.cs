using System;
using System.Linq;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Address part of the search parameters. Two instances are equal when every settable value
    /// is equal.
    /// </summary>
    public class AddressParameters : IAddressParameters
    {
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string CityCode { get; set; }
        public string CountryCode { get; set; }
        public bool IsAddressDefined { get; set; }
        public bool IsSimilarNamesSearch { get; set; }
        public string PostalCode { get; set; }
        public string ReferencePoint { get; set; }
        public string SearchLocationCode { get; set; }
        public string SimilarPlacesName { get; set; }
        public string State { get; set; }
        public string Street { get; set; }

        /// <summary>Street, city, state and country, without postal code or reference point.</summary>
        public string BaseAddress => Join(Street, City ?? CityCode, State, CountryCode);

        /// <summary>The postal code followed by the country, or null when there is no postal code.</summary>
        public string FormattedPostalCode => string.IsNullOrWhiteSpace(PostalCode) ? null : Join(PostalCode.Trim(), CountryCode);

        public bool HasReferencePoint => !string.IsNullOrWhiteSpace(ReferencePoint);

        /// <summary>The reference point qualified by city, state and country, or null without one.</summary>
        public string SearchReferencePoint => HasReferencePoint ? Join(ReferencePoint.Trim(), City ?? CityCode, State, CountryCode) : null;

        public AddressParameters Clone()
        {
            return (AddressParameters)MemberwiseClone();
        }

        /// <summary>The address line when given, else the full address built from its parts.</summary>
        public string GetMapAddress()
        {
            return !string.IsNullOrWhiteSpace(AddressLine) ? AddressLine : Join(Street, City ?? CityCode, State, PostalCode, CountryCode);
        }

        public override bool Equals(object obj)
        {
            var other = obj as AddressParameters;
            return other != null
                && AddressLine == other.AddressLine && City == other.City && CityCode == other.CityCode
                && CountryCode == other.CountryCode && IsAddressDefined == other.IsAddressDefined
                && IsSimilarNamesSearch == other.IsSimilarNamesSearch && PostalCode == other.PostalCode
                && ReferencePoint == other.ReferencePoint && SearchLocationCode == other.SearchLocationCode
                && SimilarPlacesName == other.SimilarPlacesName && State == other.State && Street == other.Street;
        }

        public override int GetHashCode()
        {
            return (AddressLine + "|" + City + "|" + CityCode + "|" + CountryCode + "|" + PostalCode + "|" + ReferencePoint + "|" + State + "|" + Street).GetHashCode();
        }

        private static string Join(params string[] parts)
        {
            return string.Join(", ", parts.Where(p => !string.IsNullOrWhiteSpace(p)));
        }
    }
}
