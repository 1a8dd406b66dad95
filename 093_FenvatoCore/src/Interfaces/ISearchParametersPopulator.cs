/*
 * Builds search parameters and fills coordinates or segment data into a given object. It also
 * decodes reference point codes, maps master plan codes per PCC and exposes default table data.
 */
using System.Collections.Generic;
using Fenvato.Core.Services.SearchParser.Worldspan;

namespace Fenvato.Core.Interfaces
{
    public interface ISearchParametersPopulator
    {
        IDefaultTableData DefaultTableData { get; }

        ISearchParameters PopulateSearchParameters();
        void PopulateGeoCoordinates(ISearchParameters searchParameters);
        DecodedReferencePoint DecodeReferencePointCode(string refPointCode);
        void PopulateParametersBySegment(ISearchParameters parameters, bool isAirport);
        List<string> GetMasterPlanCodesMappings(string masterPlanCode, string pccCode);
        string GetDefaultTableContent();
    }
}
