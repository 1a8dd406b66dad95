/*
 * General settings: pseudo-city code lists, an integer-pair command map, brands that need a
 * corporate discount when Rac is set, optional booking fields, ZToken lifetime in seconds and a
 * help link.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Settings.Interfaces
{
    public interface IGeneralApplicationSettings
    {
        List<string> TrpileAClubPseudoCityCodes { get; }

        List<KeyValuePair<int, int>> CrypticCommandMap { get; }

        List<string> BrandsRequireCorporateDiscountWhenRacSetWorldspan { get; }

        List<string> BrandsRequireCorporateDiscountWhenRacSet { get; }

        string BookingOptionalFields { get; }

        int ZTokenExpirationInSeconds { get; }

        string HelpDocumentLink { get; }
    }
}
