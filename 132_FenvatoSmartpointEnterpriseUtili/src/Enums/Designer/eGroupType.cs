/*
 * Lists designer group types numbered from zero in declaration order, each with an upper-case
 * description. Because the numbers come from position, inserting a member anywhere but the end
 * shifts the value of every later member.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eGroupType
    {
        [Description("NORMAL")]
        Normal = 0,
        [Description("EMPTYCONTROL")]
        EmptyControl,
        [Description("SNAPSHOT")]
        Snapshot,
        [Description("TICKET")]
        Ticket,
        [Description("AIR")]
        Air,
        [Description("CAR")]
        Car,
        [Description("HOTEL")]
        Hotel,
        [Description("QC TRIGGER")]
        QualityCheck,
        [Description("CUSTOM QC")]
        CustomQualityCheck,
        [Description("FORMOFPAYMENT")]
        FormOfPayment,
        [Description("PASSENGER")]
        Passenger,
        [Description("FILEDFARE")]
        FiledFare,
        [Description("CORPORATE")]
        Corporate,
        [Description("RUNCONDITION")]
        RunCondition,
        /// <summary>
        /// Sur and Tur keep their short names; their descriptions are the same letters in upper
        /// case.
        /// </summary>
        [Description("SUR")]
        Sur,
        [Description("TUR")]
        Tur,
    }
}
