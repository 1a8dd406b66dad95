using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A description object.
    /// </summary>
    public sealed class Description
    {
        internal Description()
        {
            // Starts out empty so Lines never returns null. Setting LineList to null makes Lines
            // throw.
            LineList = new List<string>();
        }

        /// <summary>
        /// Gets the header line of a description.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the lines which describe a given product.
        /// </summary>
        /// <value>
        /// The lines.
        /// </value>
        public ReadOnlyCollection<string> Lines
        {
            get
            {
                // A read-only view over the live list, so later changes to LineList show through.
                return LineList.AsReadOnly();
            }
        }

        /// <summary>
        /// Gets or sets the description lines.
        /// </summary>
        /// <value>
        /// The description lines.
        /// </value>
        internal List<string> LineList
        {
            get; set;
        }
    }
}
