/*
 * Declares the code kinds autocomplete works with and the reference-data categories.
 */
using Fenvato.TravelData.ShoppingBroker.Enums;
using Fenvato.TravelData.ShoppingBroker.Models;

namespace Fenvato.TravelData.ShoppingBroker.Helpers
{
    public enum CodeTypesForAutocomplete
    {
            IATACODE
        , RAILCODE
    }

    public enum ReferenceDataType
    {
            /// <summary>
            /// No explicit values, so members count from zero in listed order: LOC is 0, PLT is 9.
            /// </summary>
            LOC
        , ACT
        , CRE
        , DIS
        , TRP
        , PAX
        , TNP
        , PMT
        , DTB
        , PLT
    }
}
