using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// An attribute that holds an amenity code, a name and a host sync flag. No AttributeUsage is
    /// declared, so the default usage applies: any target, at most once per target, inherited.
    /// </summary>
    public class HotelAmenitiesCustomDescriptionAttribute : Attribute
    {
        

        /// <summary>
        /// Gets or sets the Amenity code.
        /// </summary>
        /// <value>The Amenity code.</value>
        public string Code { get; set; }



        /// <summary>
        /// Gets or sets a value indicating whether the amenity is synchronized with the host.
        /// </summary>
        /// <value><c>true</c> if synchronized with the host; otherwise, <c>false</c>.</value>
        public bool IsSyncWithHost { get; set; }
     
        

        /// <summary>
        /// Gets or sets the Hotel Amenity name.
        /// </summary>
        /// <value>The Hotel Amenity name.</value>
        public string Name { get; set; }



    }
}
