using System.Collections.ObjectModel;

namespace Fenvato.TravelData {
    /// <summary>
    /// Represents a row of seats in a seat map
    /// </summary>
    public class SeatRow {
        /// <summary>
        /// Initializes a new instance of the SeatRow class.
        /// </summary>
        public SeatRow() {
			// Both collections start empty so a row with no features or seats can be enumerated
			// without null checks.
			RowCharacteristics = new Collection<RowCharacteristic>();
			Seats = new Collection<Seat>();
        }

        #region Public Properties

        /// <summary>
        /// Gets the row features ie emergency exits, bulkheads etc
        /// </summary>
        /// <value>A collection of <see cref="RowCharacteristic"/> values</value>
		public Collection<RowCharacteristic> RowCharacteristics 
		{
			get; 
			internal set;
		}

		/// <summary>
		/// Gets the row number.
		/// </summary>
		/// <value>The row number of this row in the seat map</value>
		public int RowNumber 
		{
			// Defaults to zero until set, so zero does not by itself mean a real row number.
			get; 
			internal set;
		}

		/// <summary>
		/// Gets the seats in this row.
		/// </summary>
		/// <value>A collection of <see cref="Seat"/> instances</value>
		public Collection<Seat> Seats 
		{
			get; 
			internal set;
		}

        #endregion
    }
}
