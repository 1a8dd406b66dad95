using System;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a category within a queue which can be dequeued by a SubSelect (QU*CAT-) command.
    /// </summary>
    public sealed class QueueCategory
    {
        /// <summary>
        /// Internal, so categories are only built inside this assembly.
        /// </summary>
        internal QueueCategory()
        {
        }

        /// <summary>
        /// Gets the unique code associated with the category that can be used in a SubSelect (QU*CAT-) subselect to dequeue the PNRs.
        /// </summary>
        public string Code { get; internal set; }
        /// <summary>
        /// Gets the friendly name associated with the category.
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// Gets the number of PNRs in the following day range.
        /// 
        /// This can be one or zero days after the processing day.  There is a delay to display record locators that can be dequeued that are hidders.
        /// </summary>
        public int PnrCount { get; internal set; }
        /// <summary>
        /// Gets the total number of PNRs in the queue. 
        /// 
        /// Only applies for Days 2-6.
        /// </summary>
        public int TotalPnrCount { get; internal set; }
        /// <summary>
        /// Gets a list of date range info.  
        /// 
        /// Date range information only available for Days 2-6.
        /// </summary>
        public ReadOnlyCollection<QueueDateRangeInfo> DateRanges { get; internal set; }

        #region ToString

        /// <summary>
        /// Converts the value of this instance to a <see cref="System.String"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // An empty or null Name gives just the Code, so the " - " separator never dangles.
            if (!string.IsNullOrEmpty(Name))
                return Code + " - " + Name;

            // With both Code and Name empty, this returns Code as it stands, which may be null.
            return Code;
        }

        #endregion ToString
    }
}
