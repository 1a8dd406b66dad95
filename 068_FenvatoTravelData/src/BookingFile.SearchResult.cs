/*
 * Read-only list of booking file search results, carried together with the booking file and the
 * error messages returned with them. Callers can't add or remove items; assembly code builds the
 * collection and sets both properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A collection of BookingFileSearchResult instances resulting from a search results from the GDS.
    /// </summary>
    [Serializable]
    [SuppressMessage("Gendarme.Rules.Serialization", "SerializableTypesMustHaveTheSerializableAttributeRule", Justification = "Fields are serializable.")]
    [SuppressMessage("Gendarme.Rules.Serialization", "ImplementISerializableCorrectlyRule", Justification = "Fields are serializable.")]
    public sealed class BookingFileSearchResultCollection : ReadOnlyCollection<BookingFileSearchResult>
    {
        /// <summary>
        /// ReadOnlyCollection wraps sourceList without copying it, so later changes to that list
        /// show through this collection.
        /// </summary>
        internal BookingFileSearchResultCollection(IList<BookingFileSearchResult> sourceList)
            : base(sourceList)
        {
        }

        public BookingFile BookingFile { get; internal set; }
        public ReadOnlyCollection<string> Errors { get; internal set; }
    }
}
