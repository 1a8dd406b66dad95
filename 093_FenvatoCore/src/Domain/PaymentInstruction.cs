using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Represents a special service that the hotel will provide at an additional cost.
    /// </summary>
    public enum PaymentInstruction
    {
        /// <summary>
        /// Minibar in room
        /// </summary>
        [Description("Bar")]
        BAR = 0,

        /// <summary>
        /// Breakfast
        /// </summary>
        [Description("Breakfast")]
        BKF = 1,

        /// <summary>
        /// Business Center
        /// </summary>
        [Description("Business Center")]
        BUS = 2,

        /// <summary>
        /// Use of fitness room
        /// </summary>
        [Description("Fitness Room")]
        FIT = 3,

        /// <summary>
        /// Food and beverage charges
        /// </summary>
        [Description("Food Beverage Charges")]
        FBS = 4,

        /// <summary>
        /// Laundry Service
        /// </summary>
        [Description("Laundry Services")]
        LDR = 5,

        /// <summary>
        /// Movie rental
        /// </summary>
        [Description("Movie Rental")]
        MOV = 6,

        /// <summary>
        /// Service for pets
        /// </summary>
        [Description("Pet Service Charge")]
        PET = 7,

        /// <summary>
        /// Rollaway bed
        /// </summary>
        [Description("Roll Away")]
        RDL = 8,

        /// <summary>
        /// Room bedding surcharge
        /// </summary>
        [Description("Room Bedding Extra")]
        RBX = 9,

        /// <summary>
        /// Shuttle service
        /// </summary>
        [Description("Shuttle Service")]
        SHT = 10,

        /// <summary>
        /// Spa service
        /// </summary>
        [Description("Spa Service")]
        SPA = 11,

        /// <summary>
        /// Wireless connectivity
        /// </summary>
        [Description("Wireless Internet Charges")]
        WFI = 12,
    }
}
