using System.Collections.ObjectModel;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents the rows that make up a seat map
    /// </summary>
    public class SeatMapCollection : Collection<SeatRow>{
        /// <summary>
        /// Gets the type of the seat map.
        /// </summary>
        /// <value>The type of the seat map.</value>
        public SeatMapType SeatMapType { get; internal set; }

        /// <summary>
        /// Gets the seat map columns layout.
        /// </summary>
        /// <remarks>This is the seat map blueprint to which the column identifiers on each seat refer</remarks>
        /// <value>The seat map columns.</value>
		public string ColumnsLayout 
		{
			// Each seat's ColumnIdentifier refers to this layout, so a seat cannot be placed in
			// its row without reading this string.
			get;
			internal set;
		}
    }
}
