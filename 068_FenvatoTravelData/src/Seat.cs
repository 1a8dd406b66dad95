using System.Collections.ObjectModel;

namespace Fenvato.TravelData {
	/// <summary>
	/// Represents a seat on a particular flight
	/// </summary>
	public class Seat {
		/// <summary>
		/// Initializes a new instance of the Seat class.
		/// </summary>
		public Seat() {
			// Starts with an empty collection so a seat with no features never has a null
			// characteristics list.
			SeatCharacteristics = new Collection<SeatAttribute>();
		}

		#region Public Properties

		/// <summary>
		/// Gets the column on which this seat is located
		/// </summary>
		/// <value>The column.</value>
		/// <remarks>Note that the column identifier must be interpreted in the context of the column layout specified in the seat map</remarks>
		public string ColumnIdentifier 
		{
			// Only meaningful against the seat map's ColumnsLayout; the same identifier can mean a
			// different position in another layout.
			get; 
			internal set;
		}

		/// <summary>
		/// Gets the collection of seat features associated with this seat.
		/// </summary>
        /// <value>A set of <see cref="SeatAttribute"/> instances</value>
		public Collection<SeatAttribute> SeatCharacteristics
		{
			get;
			internal set;
		}

		/// <summary>
		/// Indicates whether the seat is available, unavailable or taken
		/// </summary>
        /// <value>The seat status.</value>
		public SeatStatus SeatStatus
		{ 
			// Defaults to the first SeatStatus value until the setter runs, so an unset seat is
			// not distinguishable from one explicitly given that value.
			get; 
			internal set;
		}
		#endregion
	}
}
