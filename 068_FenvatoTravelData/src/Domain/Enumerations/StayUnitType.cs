namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum StayUnitType
    {
        /// <summary>
        /// Minutes is 0 and is the default for an unset stay unit.
        /// </summary>
        Minutes,

        Hours,

        Days,

        /// <summary>
        /// The weekday members after Months hold the values 4 to 10. Removing any of them shifts
        /// the numbers of all those after it.
        /// </summary>
        Months,

        /// <summary>
        /// Obsolete.  Monday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Monday,

        /// <summary>
        /// Obsolete.  Tuesday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Tuesday,

        /// <summary>
        /// Obsolete.  Wednesday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Wednesday,

        /// <summary>
        /// Obsolete.  Thursday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Thursday,

        /// <summary>
        /// Obsolete.  Friday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Friday,

        /// <summary>
        /// Obsolete.  Saturday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Saturday,

        /// <summary>
        /// Obsolete.  Sunday is never used.  No message.  Can possibly remove the enum in the future for safety.
        /// </summary>
        Sunday
    }
}
