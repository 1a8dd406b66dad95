namespace Fenvato.TravelData.Search
{
    /// <summary>
    /// This object is for the QueuePlaceAndRetrieveSync method.
    /// </summary>
    public sealed class QueueSearchItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueueSearchItem"/> class.
        /// </summary>
        public QueueSearchItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueueSearchItem"/> class.
        /// </summary>
        /// <param name="pcc">The PCC of the queue to search.</param>
        public QueueSearchItem(string pcc) : this(pcc, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueueSearchItem"/> class.
        /// </summary>
        /// <param name="pcc">The PCC of the queue to search.</param>
        /// <param name="number">The number of the queue to search within the category.</param>
        public QueueSearchItem(string pcc, string number)
        {
            // The two-argument overload leaves Category null and DateRange 0. The one-argument
            // overload sends an empty Number, not null.
            Pcc = pcc;
            Number = number;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueueSearchItem"/> class.
        /// </summary>
        /// <param name="pcc">The PCC of the queue to search.</param>
        /// <param name="number">The number of the queue to search within the category.</param>
        /// <param name="category">The category of the queue to search.</param>
        public QueueSearchItem(string pcc, string number, string category)
        {
            // Does not chain to the two-argument constructor, so it sets every field itself;
            // DateRange stays 0.
            Pcc = pcc;
            Number = number;
            Category = category;
        }

        /// <summary>
        /// Gets or sets the PCC of the queue to search.
        /// </summary>
        public string Pcc { get; set; }

        /// <summary>
        /// Gets or sets the number of the queue to search within the category.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Gets or sets the category of the queue to search.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the date range to place items within.
        /// </summary>
        public int DateRange { get; set; }
    }
}
