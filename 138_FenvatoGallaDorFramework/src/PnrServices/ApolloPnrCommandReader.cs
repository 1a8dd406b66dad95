/*
 * Picks a remark matcher for a PNR command by testing the command text against a table of anchored
 * regular expressions, then returns that matcher's result. The table is filled once in the
 * constructor and only read afterwards. ReadPnrCommandFromPattern is the one route that reaches a
 * matcher. ReadCustomerAddress hands its work to the base class. Each of the other Read methods
 * returns a new empty dictionary whatever its arguments.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices
{
   public class ApolloPnrCommandReader : PnrCommandReaderBase,IPnrReaderService
   {
      /// <summary>
      /// Maps a regex pattern string to the matcher that handles commands it fits. Only the
      /// constructor adds entries.
      /// </summary>
      private readonly IDictionary<string, IPnrRemarkMatcher> cache = new Dictionary<string, IPnrRemarkMatcher>();

      /// <summary>
      /// Each key anchors a different start (T-, RMU:, RMA, ¤:5, T:, F-, MT:, MF:), so no text fits
      /// two keys and the dictionary's enumeration order cannot change the result. Dictionary.Add
      /// throws on a duplicate key, so a repeated pattern fails here.
      /// </summary>
      public ApolloPnrCommandReader(ITraveldataService traveldataService)
      {
         Cache.Add("^T-.*", new InvoiceRemarkMatcher());
         Cache.Add("^RMU:.*", new UnassociatedItineraryRemarkMatcher());
         Cache.Add("^RMA.*", new AssociatedItineraryRemarkMatcher());
         Cache.Add("^¤:5.*", new NotepadRemarkMatcher());
         Cache.Add("^T:.*", new TicketRemarkMatcher(traveldataService));
         Cache.Add("^F-.*", new FormOfPaymentMathcer());
         // The escaped colon matches a plain colon, just like the unescaped colon in the other
         // keys.
         Cache.Add("^MT\\:.*", new EmailToRemarkMatcher());
         Cache.Add("^MF\\:.*", new EmailFromRemarkMatcher());
      }

      private IDictionary<string, IPnrRemarkMatcher> Cache
      {
         get { return cache; }
      }

      /// <summary>
      /// Tries each key in turn and returns at the first match. For example, "T:123" reaches
      /// TicketRemarkMatcher, and "XYZ" matches nothing and yields an empty dictionary.
      /// </summary>
      public Dictionary<int, string> ReadPnrCommandFromPattern(string pattern,BookingFile bookingFile)
      {
         foreach (var regexp in Cache.Keys)
         {
            // A new Regex is built for every key on every call. IgnoreCase lets "t-abc" match
            // "^T-.*".
            var serializeRegularExpresion = new System.Text.RegularExpressions.Regex(regexp, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var isMatched = serializeRegularExpresion.Match(pattern).Success;
            if (isMatched)
            {
               return Cache[regexp].GetMatchingRemarks(pattern,bookingFile);
            }
         }
            
         // A new empty dictionary, so callers never receive null when nothing matches.
         return new Dictionary<int, string>();
      }

      /// <summary>
      /// Returns empty regardless of input; invoice remarks are reached through
      /// ReadPnrCommandFromPattern instead.
      /// </summary>
      [System.Obsolete("Is implemented by InvoiceRemarkMatcher class. See constructor of ApolloPnrCommandReader for more details.")]
      public Dictionary<int, string> ReadInvoiceRemarks(string pattern, BookingFile bookingFile)
      {
	      return new Dictionary<int, string>();
      }

      [System.Obsolete("Is implemented by NotepadRemarkMatcher class. See constructor of ApolloPnrCommandReader for more details.")]
      public Dictionary<int, string> ReadNotepadRemarks(string pattern, BookingFile bookingFile)
      {
	      return new Dictionary<int, string>();
      }

      [System.Obsolete("Is implemented by UnasociatedItineraryRemarkMatcher class. See constructor of ApolloPnrCommandReader for more details.")]
      public Dictionary<int, string> ReadItineraryRemarks(string pattern, BookingFile bookingFile)
      {
	      return new Dictionary<int, string>();

      }

      public Dictionary<int, string> ReadPhoneGroupField(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadFormOfPayment(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadPassengerName(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadFrequentFlyerNumber(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadCustomerAddress(string pattern, BookingFile bookingFile)
      {
         // Passes "-" and "¤" as the first two arguments to the base-class reader, which produces
         // the result.
         return this.ReadCustomerAdsress("-", "¤", pattern, bookingFile);
      }

      public Dictionary<int, string> ReadEmailFrom(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadEmailTo(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadDeliveryAddress(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadTicketIssue(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }

      public Dictionary<int, string> ReadNeedReceived(string pattern, BookingFile bookingFile)
      {
         return new Dictionary<int, string>();
      }
   }
}
