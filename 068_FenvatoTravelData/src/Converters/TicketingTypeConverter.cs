/*
 * Converts ticketing codes to TicketingType, and converts between TicketingType and TicketIssuance
 * in both directions. The string reader is an exact one-to-one match that throws on anything
 * unknown. The enum conversions are plain switches in which only Gds.Garrino and Gds.Worldspan
 * change the result; the overloads without a Gds use Gds.Elsavan. The two enum directions are not
 * exact inverses: T and OtherManual both read as TicketAlreadyIssued, and Unknown is written as
 * None, which reads back as Unknown. The class holds no state.
 */
using System;
using Fenvato.TravelData.Domain;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class TicketingTypeConverter
    {
        /// <summary>
        /// ToTicketingType(string) matches each constant exactly and case-sensitively; "None" and
        /// "OtherManual" are spelled like the enum member names rather than as short codes.
        /// </summary>
        internal const string ArrangeFollowupDateCode = "TAW";
        internal const string ArrangeTicketingDateCode = "TAU";
        internal const string PassengerAlreadyTicketedCode = "T";
        internal const string TimeLimitCode = "TL";
        internal const string NoneCode = "None";
        internal const string OtherManualCode = "OtherManual";
        internal const string TASTicketing = "TAS";
        internal const string TAXTicketing = "TAX";
        internal const string TRHTicketing = "TRH";
        internal const string TRLTicketing = "TRL";

        public static TicketingType ToTicketingType(string ticketingTypeCode)
        {
            // This check runs before the switch, so null never reaches the string comparison.
            Verify.ArgumentIsNotNullOrEmpty(nameof(ticketingTypeCode), ticketingTypeCode);

            // Matching is exact, so "tau" or " TAU" falls to the default and throws an
            // ArgumentException that quotes the given code.
            switch (ticketingTypeCode)
            {
                case ArrangeFollowupDateCode:
                    return TicketingType.TAW;
                case ArrangeTicketingDateCode:
                    return TicketingType.TAU;
                case PassengerAlreadyTicketedCode:
                    return TicketingType.T;
                case TimeLimitCode:
                    return TicketingType.TL;
                case NoneCode:
                    return TicketingType.None;
                case OtherManualCode:
                    return TicketingType.OtherManual;
                case TASTicketing:
                    return TicketingType.TAS;
                case TAXTicketing:
                    return TicketingType.TAX;
                case TRHTicketing:
                    return TicketingType.TRH;
                case TRLTicketing:
                    return TicketingType.TRL;
                default:
                    throw new ArgumentException(string.Format("An unsupported Ticketing Type code of '{0}' was given to the TicketingTypeConverter.", ticketingTypeCode));
            }
        }

        /// <summary>
        /// Uses Elsavan rules, so Automatic gives TAU and an already issued ticket with text gives
        /// OtherManual.
        /// </summary>
        public static TicketingType ToTicketingType(TicketIssuance issuanceType, string ticketText)
        {
            return ToTicketingType(issuanceType, ticketText, Gds.Elsavan);
        }

        /// <summary>
        /// On Garrino and Worldspan, Automatic becomes TAW and TicketAlreadyIssued always becomes T.
        /// Elsewhere, T is used only when ticketText is null or empty.
        /// </summary>
        public static TicketingType ToTicketingType(TicketIssuance issuanceType, string ticketText, Gds currentGds)
        {
            switch (issuanceType)
            {
                case TicketIssuance.Automatic:
                    if (currentGds == Gds.Garrino || currentGds == Gds.Worldspan)
                    {
                        return TicketingType.TAW;
                    }
                    
                    return TicketingType.TAU;
                case TicketIssuance.TicketAlreadyIssued:
                    // ticketText is read only in this case, and the host only here and for
                    // Automatic. Example: TicketAlreadyIssued with text "X" gives OtherManual on
                    // Gds.Apollo but T on Gds.Garrino.
                    if (string.IsNullOrEmpty(ticketText) || currentGds == Gds.Garrino || currentGds == Gds.Worldspan)
                    {
                        return TicketingType.T;
                    }

                    return TicketingType.OtherManual;
                case TicketIssuance.TicketingAtAirport:
                    return TicketingType.TL;
                case TicketIssuance.TaxTicketingNonAirPnr:
                    return TicketingType.TAX;
                case TicketIssuance.BurstInterfaceVerticalLadder:
                    return TicketingType.TRL;
                case TicketIssuance.BurstInterfaceHorizontalLadder:
                    return TicketingType.TRH;
                case TicketIssuance.NonBurst:
                    return TicketingType.TAS;
                case TicketIssuance.Manual:
                    // Manual and Automatic both give TAW on Garrino and Worldspan, so reading TAW
                    // back on those hosts always returns Automatic.
                    return TicketingType.TAW;
                // Unknown and any other unlisted issuance give None, which ToTicketIssuance turns
                // back into Unknown.
                default:
                    return TicketingType.None;
            }
        }

        public static TicketIssuance ToTicketIssuance(TicketingType ticketingType)
        {
            return ToTicketIssuance(ticketingType, Gds.Elsavan);
        }

        public static TicketIssuance ToTicketIssuance(TicketingType ticketingType, Gds currentGds)
        {
            switch (ticketingType)
            {
                case TicketingType.TAU:
                    return TicketIssuance.Automatic;
                case TicketingType.TAW:
                    // TAW is the only type read differently by host, matching how Automatic is
                    // written: TAW on Garrino and Worldspan, TAU elsewhere. Example: TAW with
                    // Gds.Apollo gives Manual, and with Gds.Worldspan gives Automatic.
                    if (currentGds == Gds.Garrino || currentGds == Gds.Worldspan)
                    {
                        return TicketIssuance.Automatic;
                    }
                    return TicketIssuance.Manual;
                case TicketingType.T:
                // The ticket text that chose between T and OtherManual when writing is not
                // recoverable here; both give the same issuance.
                case TicketingType.OtherManual:
                    return TicketIssuance.TicketAlreadyIssued;
                case TicketingType.TL:
                    return TicketIssuance.TicketingAtAirport;
                case TicketingType.TAX:
                    return TicketIssuance.TaxTicketingNonAirPnr;
                case TicketingType.TRL:
                    return TicketIssuance.BurstInterfaceVerticalLadder;
                case TicketingType.TRH:
                    return TicketIssuance.BurstInterfaceHorizontalLadder;
                case TicketingType.TAS:
                    return TicketIssuance.NonBurst;
                // None and any unlisted type give Unknown.
                default:
                    return TicketIssuance.Unknown;
            }
        }
    }
}
