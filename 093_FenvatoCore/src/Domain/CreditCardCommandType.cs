/*
 * Numbers card types from 0 to 19 with Description text for display. The first sixteen use
 * two-letter codes as member names, so ToString gives that code. AX is 0, so an unset value reads
 * as American Express.
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    public enum CreditCardCommandType
    {
        [Description("American Express")]
        AX = 0,
        [Description("AirPlus/Universal Air Travel Plan")]
        TP = 1,
        [Description("Bank Card")]
        BC = 2,
        [Description("Carte Blanche")]
        BL = 3,
        [Description("Diners Club")]
        DC = 4,
        [Description("Discover")]
        DS = 5,
        [Description("Eurocard")]
        EC = 6,
        [Description("JCB/Japan Credit Bureau")]
        JC = 7,
        [Description("Maestro")]
        MA = 8,
        [Description("MasterCard")]
        MC = 9,
        [Description("MasterCard Debit")]
        DM = 10,
        [Description("MasterCard/Eurocard")]
        CA = 11,
        [Description("Premier Inn")]
        PI = 12,
        [Description("Visa")]
        VI = 13,
        [Description("Visa Delta")]
        DL = 14,
        [Description("Visa Electron")]
        EV = 15,
        /// <summary>
        /// Members 16 to 19 use full words as names, so ToString on them does not give a two-letter
        /// code.
        /// </summary>
        [Description("Antilles")]
        Antilles = 16,
        [Description("Red Carpet Club")]
        RedCarpetClub = 17,
        [Description("Starwood Club")]
        StarwoodClub = 18,
        [Description("EnRoute")]
        EnRoute = 19
    }
}
