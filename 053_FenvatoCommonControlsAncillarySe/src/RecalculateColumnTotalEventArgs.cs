using System;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents <see cref="SegmentColumn.RecalculateColumnTotal"/> events
    /// </summary>
    public class RecalculateColumnTotalEventArgs : System.EventArgs
    {
        /// <summary>
        /// Constructs a <see cref="RecalculateColumnTotalEventArgs"/> object
        /// </summary>
        /// <param name="indexer">The index of the column</param>
        public RecalculateColumnTotalEventArgs(int indexer, Ancillary selectedAncillary = null, string selectedAncillaryQuantity = "0")
        {
            Indexer = indexer;
            // NaN signals that no total was supplied, as opposed to a real total of zero.
            Total = double.NaN;
            SelectedAncillary = selectedAncillary;
            // Quantity is passed as text and defaults to "0" when not given.
            SelectedAncillaryQuantity = selectedAncillaryQuantity;
        }

        /// <summary>
        /// Constructs the <see cref="RecalculateColumnTotalEventArgs"/> object
        /// </summary>
        /// <param name="indexer">The index of the column</param>
        /// <param name="total">The total</param>
        public RecalculateColumnTotalEventArgs(int indexer, double total, Ancillary selectedAncillary = null, string selectedAncillaryQuantity = "0")
            : this(indexer, selectedAncillary, selectedAncillaryQuantity)
        {
            Total = total;
        }

        /// <summary>
        /// Gets the indexer
        /// </summary>
        public int Indexer { get; private set; }

        /// <summary>
        /// Gets the selected ancillary
        /// </summary>
        public Ancillary SelectedAncillary { get; private set; }

        /// <summary>
        /// Gets the total
        /// </summary>
        public double Total { get; private set; }

        /// <summary>
        /// Gets the selected ancillary quantity
        /// </summary>
        public string SelectedAncillaryQuantity { get; private set; }
    }
}
