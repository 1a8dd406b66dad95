/*
 * Resolves placeholders in a text in a fixed order: session variables, then system variables, then
 * global values, then the corporate account marker, and last the group variables of a segment when
 * one is passed as context. ResolveText and ResolveTextWithEscapedDates follow the same path. The
 * second uses the unescaped system variable pass and does not catch errors from the global values
 * step. GetSegmentDescription is separate from resolving: it builds a one-line text for an air
 * segment.
 */
using System;
using System.Linq;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class GeneralVariableResolverService : IGeneralVariableResolverService
    {
        private readonly IGlobalValuesService _globalValuesService;
        private readonly ISessionVariablesService _sessionVariablesService;
        private readonly ITraveldataService _traveldataService;
        private readonly IBookingFileService _bookingFileService;
        private Utils.Logging.ILoggingHandler _loggingHandler;

        public GeneralVariableResolverService(IGlobalValuesService globalValuesService, ISessionVariablesService sessionVariablesService, ITraveldataService traveldataService, IBookingFileService bookingFileService, Utils.Logging.ILoggingHandler loggingHandler)
        {
            _globalValuesService = globalValuesService;
            _sessionVariablesService = sessionVariablesService;
            _traveldataService = traveldataService;
            _bookingFileService = bookingFileService;
            _loggingHandler = loggingHandler;
        }

        /// <summary>
        /// Passed straight through from the session variables service.
        /// </summary>
        public string EscapingDashDateText => _sessionVariablesService.EscapingDashDateText;

        /// <summary>
        /// Each step works on the output of the one before, so a value inserted early can still be
        /// matched by a later step's placeholder.
        /// </summary>
        public string ResolveText(string text, object context = null)
        {
            text = _sessionVariablesService.ResolveTextSessionVariables(text);
            text = _sessionVariablesService.ResolveSystemVariables(text);

            try
            {
                // A missing global values service or collection skips this step, and the text
                // moves on unchanged.
                if (_globalValuesService != null && _globalValuesService.GlobalValues != null)
                {
                    // Pairs are applied in the collection's enumeration order. A value that
                    // contains another key can therefore be rewritten by a later pair. Text is
                    // assigned only after Aggregate finishes, so if any Replace throws (for
                    // example on a null or empty key), none of the global values are applied. The
                    // exception is only logged as a warning.
                    text = _globalValuesService.GlobalValues.Aggregate(text, (current, globalValue) => current.Replace(globalValue.Key, globalValue.Value));
                }
            }
            catch (Exception e)
            {
                _loggingHandler.Log(Utils.Logging.LogLevel.Warning, e.Message);
            }

            // May throw ArgumentException for an unsupported GDS. This is not caught here.
            text = ReplaceCorporateAccount(text);

            // If there is a segment provided, the segment specific group variables are replaced
            if (context != null)
            {
                if (context is Fenvato.TravelData.Segment segment)
                {
                    text = Fenvato.PnrBuilderLibrary.SegmentHelper.ReplaceGroupVariables(text, segment);
                }
            }

            return text;
        }

        /// <summary>
        /// Differs from ResolveText in using ResolveSystemVariablesUnescaped. Any exception from
        /// the global values replacement reaches the caller instead of being logged.
        /// </summary>
        public string ResolveTextWithEscapedDates(string textToResolve, object context = null)
        {
            textToResolve = _sessionVariablesService.ResolveTextSessionVariables(textToResolve);
            textToResolve = _sessionVariablesService.ResolveSystemVariablesUnescaped(textToResolve);
            textToResolve = _globalValuesService.GlobalValues.Aggregate(textToResolve, (current, globalValue) => current.Replace(globalValue.Key, globalValue.Value));

            textToResolve = ReplaceCorporateAccount(textToResolve);

            if (context != null)
            {
                if (context is Fenvato.TravelData.Segment segment)
                {
                    textToResolve = Fenvato.PnrBuilderLibrary.SegmentHelper.ReplaceGroupVariables(textToResolve, segment);
                }
            }

            return textToResolve;
        }

        /// <summary>
        /// Only air segments produce text; any other segment type gives an empty string. Example:
        /// with SegmentNumber 0, segmentNumber 3, departure 5 Mar 09:30 and arrival next day 01:10,
        /// the result reads "3.XX 123 Y 05MAR AAA BBB 0930 #0110 FB".
        /// </summary>
        public string GetSegmentDescription(Fenvato.TravelData.Segment segment, int segmentNumber = 0)
        {
            if (segment is Fenvato.TravelData.AirSegment air)
            {
                var fareBasis = air.FareBasis;
                // Any fare link whose fare basis differs from the segment's own switches the
                // column to "*MULTI*". An empty FareLinks list keeps the segment's fare basis.
                var multiFareBasis = air.FareLinks.Any(fareLink => fareLink.FareBasis != fareBasis);
                if (multiFareBasis)
                {
                    fareBasis = "*MULTI*";
                }

                string isNextDay = string.Empty;

                // Only calendar dates are compared, so arriving one or several days later gives
                // the same single "#".
                if (segment.EndDateTime.Date > segment.StartDateTime.Date)
                {
                    isNextDay = "#";
                }

                // A SegmentNumber of 0 falls back to the segmentNumber argument. The "hhmm"
                // TimeSpan format yields 09:30 as "0930".
                return $"{(((Fenvato.TravelData.Segment)air).SegmentNumber == 0 ? segmentNumber : ((Fenvato.TravelData.Segment)air).SegmentNumber)}.{air.Carrier.Code} {air.FlightNumber} {air.BookingClass} {((Fenvato.TravelData.Segment)air).StartDateTime.ToString("ddMMM", System.Globalization.CultureInfo.InvariantCulture).ToUpper()} {air.Origin.Code} {air.Destination.Code} {((Fenvato.TravelData.Segment)air).StartDateTime.TimeOfDay.ToString("hhmm", System.Globalization.CultureInfo.InvariantCulture).ToUpper()} {isNextDay}{segment.EndDateTime.TimeOfDay.ToString("hhmm", System.Globalization.CultureInfo.InvariantCulture).ToUpper()} {fareBasis}";
            }

            return string.Empty;
        }

        /// <summary>
        /// Text without the marker is returned as is, and the current GDS is never consulted.
        /// </summary>
        private string ReplaceCorporateAccount(string text)
        {
            var replacedText = text;
            if (text.Contains("%CORPORATEID%"))
            {
                // Each GDS keeps the corporate id under a different marking prefix. Only Elsavan
                // and Worldspan are handled; any other GDS throws ArgumentException.
                switch (_traveldataService.CurrentGds)
                {
                    case Fenvato.TravelData.Gds.Elsavan:
                        var obdmText = _bookingFileService.GetTextFromMarking("DI.CA-", _bookingFileService.CurrentBookingFile);
                        replacedText = text.Replace("%CORPORATEID%", obdmText);
                        break;
                    case Fenvato.TravelData.Gds.Worldspan:
                        var fopText = _bookingFileService.GetTextFromMarking("T-CA-", _bookingFileService.CurrentBookingFile);
                        replacedText = text.Replace("%CORPORATEID%", fopText);
                        break;
                    default:
                        throw new ArgumentException("GDS not supported");
                }
            }

            return replacedText;
        }
    }
}
