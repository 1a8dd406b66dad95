using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a general queue in the Queue Place List (QP).
    /// </summary>
    public sealed class QueueItem
    {
        /// <summary>
        /// Internal, so only this assembly creates queue items.
        /// </summary>
        internal QueueItem() { }

        /// <summary>
        /// Gets the code of the PCC.
        /// </summary>
        public string Pcc { get; internal set; }
        /// <summary>
        /// Gets the number of the queue.  Use Queue.ToString() for the padded queue id value.
        /// </summary>
        public int Number { get; internal set; }
        /// <summary>
        /// Gets the human readable name of the queue that is displayed on the Elsavan Terminal.
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// Gets the total number of PNRs in the queue. 
        /// </summary>
        public int TotalPnrCount { get; internal set; }
        /// <summary>
        /// Gets the number of PNRs that are immediately available to dequeue given a QU (queue place) command.  
        /// 
        /// May be smaller than the total due to delays with recently entered records.
        /// </summary>
        public int QueuePnrCount { get; internal set; }
        /// <summary>
        /// Gets the collection of categories within the queue.
        /// </summary>
        public ReadOnlyCollection<QueueCategory> Categories { get; internal set; }

        /// <summary>
        /// Gets the number of PNRs in the category.  
        /// 
        /// If there are no categories, or more than one category this number is the same as TotalPnrCount. 
        /// 
        /// Otherwise, if there is only one category, the value is the number of pnrs in the category.
        /// </summary>
        public int CategoryPnrCount
        {
            get
            {
                // "Any() and Count <= 1" means exactly one category. For example, PnrCount 3 plus
                // date ranges of 2 and 4 gives 9. A null DateRanges adds 0.
                if (Categories != null && Categories.Any() && Categories.Count <= 1)
                    return Categories.First().PnrCount + (Categories.First().DateRanges != null ? Categories.First().DateRanges.Sum(p => p.PnrCount) : 0);
                else
                    return TotalPnrCount;
            }
        }

        /// <summary>
        /// Gets the category code to be used to dequeue from the queue.  
        /// 
        /// If more than 1 category or no categories are contained, this value is empty.
        /// 
        /// Otherwise, this value can be used wih a SubSelect (Q*CAT-) command.
        /// </summary>
        public string CategoryCode 
        { 
            get 
            {
                // Uses the same exactly-one test as CategoryPnrCount, so the code and the count
                // always describe the same category.
                if (Categories != null && Categories.Any() && Categories.Count <= 1)
                    return Categories.First().Code;
                else
                    return string.Empty;
            } 
        }

        /// <summary>
        /// Converts the value of this instance to a <see cref="System.String"/>.  
        /// 
        /// ToString function returns the Number and Name as a string. 
        /// 
        /// (e.g. 00 - Queue Name)
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Pads to at least two digits, so 5 gives "05 - Name" and 123 stays "123 - Name".
            return Number.ToString("00", CultureInfo.InvariantCulture) + " - " + Name;
        }
    }
}
