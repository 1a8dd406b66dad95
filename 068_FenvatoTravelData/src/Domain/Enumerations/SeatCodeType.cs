using System.ComponentModel;

namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// The member name is the four-letter seat code and the Description holds only a readable
    /// label, so renaming a member changes the code its name yields. NSST is 0, so an unset code
    /// reads as a nonsmoking seat. Reordering members changes their numeric values.
    /// </summary>
    public enum SeatCodeType
    {
        /// <summary>
        /// Nonsmoking seat.
        /// </summary>
        [Description("Nonsmoking Seat")]
        NSST,

        /// <summary>
        /// Nonsmoking agisle seat.
        /// </summary>
        [Description("Nonsmoking Aisle")]
        NSSA,

        /// <summary>
        /// Nonsmoking bulkhead seat.
        /// </summary>
        [Description("Nonsmoking Bulkhead")]
        NSSB,

        /// <summary>
        /// Nonsmoking window seat.
        /// </summary>
        [Description("Nonsmoking Window")]
        NSSW,

        /// <summary>
        /// Generic seat.
        /// </summary>
        [Description("Generic Seat")]
        RQST,

        /// <summary>
        /// Group seat.
        /// </summary>
        [Description("Group Seat")]
        GPST,

        /// <summary>
        /// Smoking seat.
        /// </summary>
        [Description("Smoking Seat")]
        SMST,

        /// <summary>
        /// Smoking aisle seat.
        /// </summary>
        [Description("Smoking Aisle")]
        SMSA,

        /// <summary>
        /// Smoking bulkhead seat.
        /// </summary>
        [Description("Smoking Bulkhead")]
        SMSB,

        /// <summary>
        /// Smoking window seat.
        /// </summary>
        [Description("Smoking Window")]
        SMSW,

        /// <summary>
        /// Extra seat, additionally paid.
        /// </summary>
        [Description("Extra Seat")]
        EXST,

        /// <summary>
        /// Regular seat.
        /// </summary>
        [Description("Normal Seat")]
        SEAT
    }
}
