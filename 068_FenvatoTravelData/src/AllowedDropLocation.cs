/*
 * One-way rental return rules for a vehicle. Each member carries its display text in a Description
 * attribute, so the wording can change without renaming members. The values follow declaration
 * order, so inserting a member shifts every later number.
 */
using System.ComponentModel;

namespace Fenvato.TravelData
{
    public enum AllowedDropLocation
    {
        /// <summary>
        /// Unknown has an empty description, so it shows as blank text, and as member 0 it is the
        /// default value.
        /// </summary>
        [Description("")]
        Unknown,
        [Description("ONE-WAY RENTAL: NOT ALLOWED - RETURN TO PICKUP LOCATION ONLY")]
        ReturnToRentalLocation,
        [Description("ONE-WAY RENTAL: ALLOWED")]
        CanBeDroppedOff,
        [Description("ONE-WAY RENTAL: ALLOWED WITH RESTRICTIONS")]
        CanBeDroppedOffWithRestrictions,
        [Description("ONE-WAY RENTAL: ALLOWED – RETURN TO SPECIFIED LOCATIONS ONLY")]
        ReturnToSpecifiedLocationOnly,
        [Description("ONE-WAY RENTAL: ALLOWED – RETURN TO SAME STATE ONLY")]
        ReturnToSameState,
        [Description("ONE-WAY RENTAL: ALLOWED – RETURN TO SAME STATE ONLY WITH FEE")]
        ReturnToSameStateWithPossibleFee,
        [Description("ONE-WAY RENTAL: ALLOWED – RETURN TO SAME CITY ONLY")]
        ReturnToSameCity,
        [Description("ONE-WAY RENTAL: ALLOWED – RETURN TO SAME CITY ONLY WITH FEE")]
        ReturnToSameCityWithPossibleFee
    }
}
