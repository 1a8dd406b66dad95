namespace Fenvato.TravelData.Search
{
    /// <summary>Search criteria for connection point search.</summary>
    public sealed class ConnectionPointSearchItem
    {
        /// <summary>Initializes a new instance of the ConnectionPointSearchItem class.</summary>
        public ConnectionPointSearchItem()
        {
        }

        /// <summary>Gets or sets the search location.</summary>
        public IataLocation Location { get; set; }

        /// <summary>Gets or sets whether this point may be used as the connection point for the first connection in an availability search.</summary>
        public bool AllowAsFirstPoint { get; set; }

        /// <summary>Gets or sets whether this point may be used as the connection point for the second connection in an availability search.</summary>
        public bool AllowAsSecondPoint { get; set; }

        /// <summary>Gets or sets whether this point may be used as the connection point for the third connection in an availability search.</summary>
        public bool AllowAsThirdPoint { get; set; }

        /// <summary>Gets or sets whether this point should be included in the response.</summary>
        public bool IncludeConnectionPoint { get; set; }
    }
}
