using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// This class is not part of the Request data as SeatMap is a service.
    /// However, this is required to develop a strongly typed request.
    /// 
    /// It represents a SeatMap data wrapper
    /// </summary>
    public class SeatMap
    {
        #region Data Members and Properties

        /// <summary>
        /// The read-only wrapper and the list behind it are created together on first use, so the
        /// wrapper always reflects rows added later through the list.
        /// </summary>
        private ReadOnlyCollection<Row> _readOnlyRows;
        private List<Row> _underlyingRows;
        /// <summary>
        /// Every internal add goes through this getter so the backing list exists before it is
        /// touched, even when no row has been read yet.
        /// </summary>
        private List<Row> UnderlyingRows
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRows, ref _readOnlyRows);
                return _underlyingRows;
            }
        }

        #endregion Data Members and Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SeatMap"/> class.
        /// </summary>
        /// <param name="row">The row.</param>
        public SeatMap(Row row)
        {
            // The single-row constructor adds directly instead of calling AddRow, so it never
            // returns an error message; a null row throws instead.
            Verify.ArgumentIsNotNull("row", row);
            UnderlyingRows.Add(row);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeatMap"/> class.
        /// </summary>
        /// <param name="rows">The list of row.</param>
        public SeatMap(ICollection<Row> rows)
        {
            Verify.ArgumentIsNotNull("rows", rows);
            // An empty collection is not rejected here: AddRow returns an error message that the
            // constructor discards, leaving the seat map with no rows.
            AddRow(rows);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeatMap"/> class.
        /// </summary>
        /// <param name="rows">a group of rows from a given airline.</param>
        /// <param name="segmentReference">the UAPI segment reference that this seat map corresponds to</param>
        /// <param name="flightDetailReference">the UAPI flight detail reference that this seat map corresponds to</param>
        public SeatMap(ICollection<Row> rows, string segmentReference, string flightDetailReference)
        {
            Verify.ArgumentIsNotNull("rows", rows);
            // As in the two-argument constructor, an empty collection leaves the map empty and the
            // error text is ignored.
            AddRow(rows);
            SegmentReference = segmentReference;
            FlightDetailReference = flightDetailReference;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets a read-only list of all rows.
        /// </summary>
        public ReadOnlyCollection<Row> Rows
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRows, ref _readOnlyRows);
                return _readOnlyRows;
            }
        }

        /// <summary>
        /// The UAPI segment reference that this seat map corresponds to
        /// </summary>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// The UAPI flight detail reference that this seat map corresponds to
        /// </summary>
        public string FlightDetailReference { get; internal set; }

        /// <summary>
        /// Adds a row to the seat map.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <returns></returns>
        public String AddRow(Row row)
        {
            Verify.ArgumentIsNotNull("row", row);

            // The message starts empty and nothing in this method sets it, so a non-null row is
            // always added and an empty string returned.
            string errorMessage = string.Empty;

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingRows.Add(row);
            }
            return errorMessage;
        }

        /// <summary>
        /// Adds a list of rows to the seat map.
        /// </summary>
        /// <param name="rows">The list of row.</param>
        /// <returns></returns>
        public String AddRow(ICollection<Row> rows)
        {
            Verify.ArgumentIsNotNull("rows", rows);

            string errorMessage = string.Empty;

            // Rows are appended in the caller's order after any already held; duplicates are not
            // checked.
            if (rows.Count > 0)
            {
                UnderlyingRows.AddRange(rows);
            }
            else if (rows.Count == 0)
            {
                // An empty collection is the only case that returns a message; the caller must
                // check the return value, since nothing is thrown.
                errorMessage = "Cannot add an empty collection of rows to a Seat Map.";
            }

            return errorMessage;
        }

        #endregion Public Methods
    }
}
