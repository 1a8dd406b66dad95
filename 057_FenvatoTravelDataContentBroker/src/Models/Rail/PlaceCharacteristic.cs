namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// One seat or coach property, as a type and value, each in both code and text form.
    /// </summary>
    [Serializable]
    public class PlaceCharacteristic 
    {
        /// <summary>
        /// Gets or sets the type code.
        /// </summary>
        /// <value>
        /// The type code.
        /// </value>
        public string TypeCode { get; set; }

        /// <summary>
        /// Gets or sets the type text.
        /// </summary>
        /// <value>
        /// The type text.
        /// </value>
        public string TypeText { get; set; }

        /// <summary>
        /// Gets or sets the value code.
        /// </summary>
        /// <value>
        /// The value code.
        /// </value>
        public string ValueCode { get; set; }

        /// <summary>
        /// Gets or sets the value text.
        /// </summary>
        /// <value>
        /// The value text.
        /// </value>
        public string ValueText { get; set; }
    }
}
