namespace Fenvato.Smartpoint.Plugins.AirSell.Module.Std
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Plugins.AirSell.ViewModels;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// The standard sell module of the air sell plug-in: it books air segments through the host
    /// connection of the terminal and answers with the sell response to show. Each overload
    /// sells by itself, so a module that extends one overload is not called back by another.
    /// </summary>
    public class ContentSell
    {
        /// <summary>
        /// Sells <paramref name="segments"/> at the end of the booking.
        /// </summary>
        public virtual bool Sell(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, out SellResponseViewModel sellResponse)
        {
            return this.SellSegments(terminal, segments, numberOfSeats, null, new Collection<int>(), out sellResponse);
        }

        /// <summary>
        /// Sells <paramref name="segments"/> after segment <paramref name="insertAfterSegment"/>
        /// (at the end when null), cancelling <paramref name="segmentsToCancel"/> in the same
        /// transaction.
        /// </summary>
        public virtual bool Sell(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, int? insertAfterSegment, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse)
        {
            return this.SellSegments(terminal, segments, numberOfSeats, insertAfterSegment, segmentsToCancel, out sellResponse);
        }

        /// <summary>
        /// As the overload without <paramref name="segmentNumbers"/>: the numbers of the lines the
        /// segments were picked from are not needed by the host's sell.
        /// </summary>
        public virtual bool Sell(TEControl terminal, Collection<AirSegment> segments, Collection<int> segmentNumbers, int numberOfSeats, int? insertAfterSegment, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse)
        {
            return this.SellSegments(terminal, segments, numberOfSeats, insertAfterSegment, segmentsToCancel, out sellResponse);
        }

        /// <summary>
        /// Sells <paramref name="segments"/> at the end of the booking; this module gets no
        /// alternate class availability back, so <paramref name="isAlternateClassResponse"/> is
        /// false and <paramref name="responseTupleList"/> null.
        /// </summary>
        public virtual bool SellInvoke(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, out SellResponseViewModel sellResponse, out bool isAlternateClassResponse, out List<Tuple<string, string, string, string, string>> responseTupleList)
        {
            isAlternateClassResponse = false;
            responseTupleList = null;
            return this.SellSegments(terminal, segments, numberOfSeats, null, new Collection<int>(), out sellResponse);
        }

        /// <summary>
        /// As the overload above, cancelling <paramref name="segmentsToCancel"/> in the same
        /// transaction.
        /// </summary>
        public virtual bool SellInvoke(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse, out bool isAlternateClassResponse, out List<Tuple<string, string, string, string, string>> responseTupleList)
        {
            isAlternateClassResponse = false;
            responseTupleList = null;
            return this.SellSegments(terminal, segments, numberOfSeats, null, segmentsToCancel, out sellResponse);
        }

        /// <summary>
        /// A sell from a shopping result: the host gets the fare search of the shopping and the
        /// channel and tenant of the content source with the segments.
        /// </summary>
        public virtual bool SellInvoke(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse, out bool isAlternateClassResponse, out List<Tuple<string, string, string, string, string>> responseTupleList, bool isSellFromShop, AirfareSearchCriteria airfareSearchCriteria, string channelID, string nsccID)
        {
            isAlternateClassResponse = false;
            responseTupleList = null;
            var factory = (SessionedCommunicationFactory)terminal.Connection.CommunicationFactory;
            BookingFileResponse response = factory.BookAirSegments(segments, numberOfSeats, null, segmentsToCancel ?? new Collection<int>(), isSellFromShop, airfareSearchCriteria, channelID, nsccID);
            return this.Answer(segments, response, out sellResponse);
        }

        private bool SellSegments(TEControl terminal, Collection<AirSegment> segments, int numberOfSeats, int? insertAfterSegment, Collection<int> segmentsToCancel, out SellResponseViewModel sellResponse)
        {
            var factory = (SessionedCommunicationFactory)terminal.Connection.CommunicationFactory;
            BookingFileResponse response = factory.BookAirSegments(segments, numberOfSeats, insertAfterSegment, segmentsToCancel ?? new Collection<int>());
            return this.Answer(segments, response, out sellResponse);
        }

        /// <summary>
        /// Builds the sell response and hands the booking the host returned to the booking
        /// viewer; a viewer failure does not change the sell's result.
        /// </summary>
        private bool Answer(Collection<AirSegment> segments, BookingFileResponse response, out SellResponseViewModel sellResponse)
        {
            sellResponse = new SellResponseViewModel(segments, response);

            try
            {
                CoreHelper.Instance.InvokePluginCommand("REFRESHPNR", new Dictionary<string, object> { { "BOOKINGFILE", response.BookingFile } }, null);
            }
            catch (Exception ex)
            {
                Fenvato.Smartpoint.Helpers.Tracing.LogWarning("REFRESHPNR failed after a sell: " + ex.Message);
            }

            return response.AirSegmentSellSucceeded;
        }
    }
}
