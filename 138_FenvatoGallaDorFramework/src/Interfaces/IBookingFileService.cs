/*
 * Declares what callers can use of a booking file service: an event for booking changes, separate
 * segment lists for air, car, hotel, SUR and TUR, a settable current booking file, text lookups
 * from markings and entry patterns, and calls to retrieve or refresh the booking file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.PNRBuilderCustomModel;
using Fenvato.GallaDor.Framework.Extensions;
using Fenvato.GallaDor.Framework.Properties;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Constants;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.GallaDor.Framework.PnrServices;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.PnrServices.BookingFileService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IBookingFileService
    {
        event EventHandler<BookingChangedEventArgs> OnBookingFileChangedEvent;

        List<Segment> AirSegments { get; }

        List<Segment> CarSegments { get; }

        List<Segment> HotelSegments { get; }

        List<Segment> SurSegments { get; }

        List<Segment> TurSegments { get; }

        BookingFile CurrentBookingFile { get; set; }

        /// <summary>
        /// Both marking lookups take the booking file as an argument, so they can work on a file
        /// other than CurrentBookingFile.
        /// </summary>
        string GetTextFromMarking(string marking, BookingFile bookingFile);

        string GetTextFromCompositeMarking(string compositeMarking, BookingFile bookingFile);

        /// <summary>
        /// Has the same result shape as IPnrReaderService.ReadPnrCommandFromPattern, whose lines
        /// are keyed by line number, but takes no booking file argument.
        /// </summary>
        Dictionary<int, string> GetEntriesFromPattern(string pattern);

        string GetTicketIssue(int count);

        string GetSpecificSSR(string ssrType, int count);

        BookingFile RetrieveCurrentBookingFile();

        BookingFile RetrieveCurrentBookingFileInfo();

        void RefreshCurrentBookingFile();
    }
}
