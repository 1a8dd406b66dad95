namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    using System;

    /// <summary>
    /// Containter to obtain de information after process the travelData
    /// </summary>
    [Serializable]
    public class DataModel
    {
        /// <summary>
        /// Stored as it was set; the getter changes it on every read.
        /// </summary>
        private String value;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value
        {
            get
            {
                // Hyphens read back as spaces, so "A-B" reads as "A B"; reading before any set
                // gives null.
                return value?.Replace('-',' ');
            }
            set
            {
                this.value = value;
            }
        }

        public string  Description { get; set; }
    }
}
