namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// An origin or destination location for a journey
    /// </summary>
    public interface ILocation : IResource
    {
        /// <summary>
        /// Code this supplier uses for the location.
        /// </summary>
        string GetCodeFor(Supplier supplier);

        string GetCodeFor(string supplier);

        /// <summary>
        /// IATA code, when there is one.
        /// </summary>
        string IataCode { get; }

        bool IsIata { get; }

        // Ver si se implementa en el parser
        bool IsRailStation { get; set; }

        // Código del país (ISO 3)
        string CountryCode { get; }

        // En grados sexagesimales
        decimal? Latitude { get; }

        decimal? Longitude { get; }

        // Whether the code contains information about the supplier's internal reference of the current location
        bool IsSupplierCode { get; }

        // City, Airport, Train station,...
        string Name { get; }

        // Codes that different suppliers uses to identify the current location
        IDictionary<string, string> SupplierCodes { get; }
    }
}
