using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An attribute that holds display text for a meal plan. The default attribute usage applies.
    /// </summary>
    public class HotelMealPlanCustomDescriptionAttribute : Attribute
    {

        /// <summary>
        /// Gets or sets the Custom description
        /// </summary>
        /// <value>Hotel Meal Plan custom description.</value>
        public string CustomDescription { get; set; }
 
    }
}
