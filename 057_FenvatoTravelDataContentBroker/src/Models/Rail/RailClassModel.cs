namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;

    [Serializable]
    public class RailClassModel
    {
        /// <summary>
        /// Gets or sets the class value.
        /// </summary>
        /// <value>
        /// The class value.
        /// </value>
        public string ClassValue { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        /// <summary>
        /// Null when no quantity was given.
        /// </summary>
        public ulong? Quantity { get; set; }
    }
}
