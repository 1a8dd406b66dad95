using System;
using System.ComponentModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// 3.3.6.1 OSi Airline Information Request Type - Country specific PNR request / (special service) request info qualifier 
    /// codes used specifically for the special handling of group name entries.
    /// </summary>
    public enum OtherServiceInformationRequestType
    {
        
        /// <summary>
        /// To Complete a Party.
        /// </summary>
        [Description("To Complete a Party")]
        TCP,

        /// <summary>
        /// Contact Address or Hotel.
        /// </summary>
        [Description("Contact Address or Hotel")]
        CTCA,

        /// <summary>
        /// Contact Home.
        /// </summary>
        [Description("Contact Home")]
        CTCH,

        /// <summary>
        /// Contact Phone Type Unknown.
        /// </summary>
        [Description("Contact Phone Type Unknown")]
        CTCP,

        /// <summary>
        /// Contact Business.
        /// </summary>
        [Description("Contact Business")]
        CTCB,

        /// <summary>
        /// Contact Fax Number.
        /// </summary>
        [Description("Contact Fax Number")]
        CTCF,

        /// <summary>
        /// Contact Travel Agency.
        /// </summary>
        [Description("Contact Travel Agency")]
        CTCT,     
    }
    /// <summary>
    /// Special service request type.
    /// </summary>
    public enum SpecialServiceRequestType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Meal.
        /// </summary>
        MealCode,

        /// <summary>
        /// Wheel chair.
        /// </summary>
        Wheelchair,

        /// <summary>
        /// Seat.
        /// </summary>
        SeatRequest,  

        /// <summary>
        /// Miscellaneous.
        /// </summary>
        Miscellaneous,
    }


    
}
