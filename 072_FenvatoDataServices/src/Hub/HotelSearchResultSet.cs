/*
 * Holds one batch of hotel search results: its Id, Timestamp, StartPosition, TotalCount, loading
 * Status, a Next reference and the Hotels list, with no behavior of its own.
 */
using System;
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.DataServices.Hub
{
    internal class HotelSearchResultSet
    {
        public int Id { get; set; }

        public DateTime Timestamp { get; set; }

        public NextResultReferenceInfo Next { get; set; }

        public int StartPosition { get; set; }

        public int TotalCount { get; set; }

        public LoadingStatus Status { get; set; }

        public List<HotelInfo> Hotels { get; set; }
    }
}
