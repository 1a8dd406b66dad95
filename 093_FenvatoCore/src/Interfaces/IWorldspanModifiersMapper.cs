/*
 * Maps rate category, amenity and bedding codes. The two amenity mappers take and return
 * IAmenityParameters, so one's result can be passed to the other.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Interfaces
{
    public interface IWorldspanModifiersMapper
    {
        IEnumerable<string> MapRateCategoryCodes(IEnumerable<string> worldspanRcCodes);
        IAmenityParameters MapAmenityCodes(IEnumerable<string> worldspanAmenityCodes, IAmenityParameters mappedAmenitiParameters);
        IAmenityParameters MapBeddingTypeToAmenityCodes(IEnumerable<string> worldspanBeddingCodes, IAmenityParameters mappedAmenityParameters);
    }
}
