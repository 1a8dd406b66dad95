/*
 * Defaults for search parsing: people, chains, Rccs, distances, nights, units and booking source,
 * with the numeric values nullable when absent. GetDefaultTableContent returns the table text, and
 * Reload refreshes the data.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    public interface IDefaultTableData
    {
        int? NumberOfPeople { get; }

        List<string> Chains { get; }

        List<string> Rccs { get; }

        int? Distance { get; }

        int? DistanceFromCityCenter { get; }

        int? DistanceFromAirport { get; }

        bool? UseKilometers { get; set; }

        int? NumberOfNights { get; }

        string BookingSource { get; set; }

        bool MaskCorporateDiscountValue { get; set; }

        string GetDefaultTableContent();

        void Reload();
    }
}
