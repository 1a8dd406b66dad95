/*
 * Gives the rest of the application one access point to the booking file (PNR) open in the
 * terminal, for the Apollo and Elsavan GDSs as reported by the travel data service. The current
 * booking file arrives through PnrHelper's displayed event, is stored, and is raised again as
 * OnBookingFileChangedEvent; most readers go through CurrentBookingFile, which falls back to
 * PnrHelper when nothing is stored. Markings, short patterns that name a remark, are resolved into
 * text in two passes: the marking is first tried as a regex, then rebuilt by GetRegexExpression
 * and matched with a category filter. Snapshot text is built from a template, and TicketInfo
 * objects are assembled from XML ticket displays, plus terminal history in Apollo mode.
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
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Framework.Properties;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Constants;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.GallaDor.Framework.PnrServices
{
	public class BookingFileService : IBookingFileService
	{
		/// <summary>
		/// Format pattern where {0} becomes a GDS tag. The lookbehind requires "[TAG]=" and the
		/// match runs up to the next '['. For example, with APO, "[APO]=@:5REF[GAL]=NP.X" yields
		/// "@:5REF".
		/// </summary>
		private const string CompositeMarkingRegex = @"(?<=\[{0}\]=)[^\[]*";
		private const string CompositeMarkingApolo = "APO";
		private const string CompositeMarkingElsavan = "GAL";
		private const string PNRSSRMEAL = "%PNR.SSR.MEAL%";
		private const string MEAL = "MEAL";
		private const string PNRSSRWHEEL = "%PNR.SSR.WHEEL%";
		private const string WHEEL = "WHEEL";
		private const string PNRSSRAPIS = "%PNR.SSR.APIS%";
		private const string DOCS = "DOCS";
		private const string DOCO = "DOCO";
		private const string DOCA = "DOCA";
		private const string PNRSSRALL = "%PNR.SSR.ALL%";
		private const string PNRSSRCARRIERS = "PNR.SSR.CARRIERS";
		private const string PNRCARRIERS = "PNR.CARRIERS";
		private const string PNRTICKETISUE = "%PNR.TICKET.ISSUE%";
		private const string TAU = "TAU/";
		private const string Toblique = "T/";
		private const string ddMMMyy = "ddMMMyy";
		private const string DOTSPACE = ". ";
		/// <summary>
		/// This is how DateTime.MinValue (1 January of year 1) renders in the ddMMMyy format.
		/// GetTicketIssue compares against it to skip an unset action date.
		/// </summary>
		private const string MinDate = "01JAN01";
		private const string ddMMM = "ddMMM";
		private const string Divide = "/";

		/// <summary>
		/// Decides which GDS branch every marking, pattern and ticket method takes, and supplies
		/// the factory that sends terminal and XML requests.
		/// </summary>
		private ITraveldataService traveldataService;
		/// <summary>
		/// Set by the displayed event, by RetrieveCurrentBookingFile or by the property setter.
		/// While it is null, CurrentBookingFile looks the file up again on every read.
		/// </summary>
		private BookingFile currentBookingFile;

		public event EventHandler<BookingChangedEventArgs> OnBookingFileChangedEvent;

		/// <summary>
		/// Parses an Apollo invoice marking: "T-", an optional listed category followed by '-',
		/// then the rest as TEXT. For example, "T-FA-FARE $$$" gives CAT "FA" and TEXT "FARE $$$".
		/// </summary>
		private readonly Regex ApolloInvoiceRemarkRegex = new Regex(@"^T-((?<CAT>(SA|CA|DYO|DS|FA|TK|CR|PF|NP|PT|SF|PH))-)?(?<TEXT>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Reads a ticket history line. DATE is 1–2 digits plus three word characters, then a space
		/// and two 3-character city codes. Because the greedy .* comes before it, SEGMENTNUMBER
		/// captures the last digit on the line.
		/// </summary>
		private static readonly Regex TicketSegmentRegex = new Regex(@".*(?<DATE>\d{1,2}\w\w\w)\s(?<ORG>\w{3})(?<DTN>\w{3}).*(?<SEGMENTNUMBER>\d)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public BookingFileService(ITraveldataService traveldataService)
		{
			this.traveldataService = traveldataService;
			// The handler stores each displayed booking file and raises OnBookingFileChangedEvent,
			// so the service keeps in step without being polled.
			PnrHelper.Instance.OnBookingFileDisplayed += OnBookingFileDisplayed;
		}

		/// <summary>
		/// AIR-subtyped OtherSegment entries count as air segments alongside real AirSegment
		/// instances. The subtype is compared without regard to case, and the file is fetched from
		/// PnrHelper on every read.
		/// </summary>
		public List<Segment> AirSegments
		{
			get
			{
				var segments = new List<Segment>();
				var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
				if (bookingFile != null)
				{
					// Yields an empty list when there is no booking file. Because of the ?.
					// operator, the result is null when the booking file has no segment
					// collection.
					segments = bookingFile.Segments?.Where(
		s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype != null && ((OtherSegment)s).SegmentSubtype.Equals("AIR", StringComparison.InvariantCultureIgnoreCase))
			|| (s is AirSegment)).ToList();
				}
				return segments;
			}
		}

		/// <summary>
		/// Includes CarRentalSegment instances plus OtherSegment entries whose subtype is "CAR",
		/// ignoring case.
		/// </summary>
		public List<Segment> CarSegments
		{
			get
			{
				var segments = new List<Segment>();
				var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
				if (bookingFile != null)
				{
					segments = bookingFile.Segments?.Where(
		s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype != null && ((OtherSegment)s).SegmentSubtype.Equals("CAR", StringComparison.InvariantCultureIgnoreCase))
			|| (s is CarRentalSegment)).ToList();
				}
				return segments;
			}
		}


		/// <summary>
		/// Includes HotelSegment instances plus OtherSegment entries whose subtype is "HTL". Unlike
		/// the air and car lists, a missing segment collection gives an empty list here.
		/// </summary>
		public List<Segment> HotelSegments
		{
			get
			{
				var segments = new List<Segment>();
				var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
				if (bookingFile != null)
				{
					segments = bookingFile.Segments?.Where(
			 s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype != null && ((OtherSegment)s).SegmentSubtype.Equals("HTL", StringComparison.InvariantCultureIgnoreCase))
			|| (s is HotelSegment)).ToList();
					if (segments == null)
					{
						segments = new List<Segment>();
					}
				}

				return segments;
			}
		}

		/// <summary>
		/// Only OtherSegment entries with subtype "SUR" are returned; there is no dedicated segment
		/// class for these.
		/// </summary>
		public List<Segment> SurSegments
		{
			get
			{
				var segments = new List<Segment>();
				var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
				if (bookingFile != null)
				{
					segments = bookingFile.Segments?.Where(
s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype != null && ((OtherSegment)s).SegmentSubtype.Equals("SUR", StringComparison.InvariantCultureIgnoreCase))).ToList();
				}

				return segments;
			}
		}
		/// <summary>
		/// Only OtherSegment entries with subtype "TUR" are returned.
		/// </summary>
		public List<Segment> TurSegments
		{
			get
			{
				var segments = new List<Segment>();
				var bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
				if (bookingFile != null)
				{
					segments = bookingFile.Segments?.Where(
						 s => (s is OtherSegment && ((OtherSegment)s).SegmentSubtype != null && ((OtherSegment)s).SegmentSubtype.Equals("TUR", StringComparison.InvariantCultureIgnoreCase))).ToList();
				}

				return segments;
			}
		}

		public BookingFile CurrentBookingFile
		{
			get
			{
				// With no stored file, it first asks PnrHelper for the cached info and then
				// retrieves the file over the current terminal connection. Neither result is
				// written back to the field.
				if (currentBookingFile == null)
				{
					var infoRetrieved = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
					if (infoRetrieved != null)
					{
						return infoRetrieved;
					}
					return PnrHelper.Instance.RetrieveCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
				}
				return currentBookingFile;
			}

			set
			{
				currentBookingFile = value;
			}
		}

		/// <summary>
		/// Picks the resolver from the GDS and the marking prefix: "@:5" and "T-" for Apollo, "NP."
		/// and "DI." for Elsavan. Any other prefix or GDS throws ArgumentException.
		/// </summary>
		public string GetTextFromMarking(string marking, BookingFile bookingFile)
		{
			if (traveldataService.CurrentGds == Gds.Apollo)
			{
				if (marking.StartsWith("@:5"))
				{
					return GetNotepadTextFromMarkingApollo(marking);
				}
				if (marking.StartsWith("T-"))
				{
					return GetInvoiceTextFromMarkingApollo(marking);
				}
				throw new ArgumentException(Resources.Marking_not_supported);
			}

			if (traveldataService.CurrentGds == Gds.Elsavan)
			{
				if (marking.StartsWith("NP."))
				{
					//Notepad marking case
					return GetNotepadTextFromMarkingElsavan(marking);
				}
				if (marking.StartsWith("DI."))
				{
					//"Invoice Remarks" Marking case
					return GetInvoiceTextFromMarkingElsavan(marking);
				}
				throw new ArgumentException(Resources.Marking_not_supported);
			}
			throw new ArgumentException(Resources.GDS_not_supported);
		}

		/// <summary>
		/// Pulls this GDS's part out of a multi-GDS marking and resolves it. Any GDS other than
		/// Apollo is looked up under the GAL tag.
		/// </summary>
		public string GetTextFromCompositeMarking(string compositeMarking, BookingFile bookingFile)
		{
			string gds;
			if (traveldataService.CurrentGds == Gds.Apollo)
			{
				gds = CompositeMarkingApolo;
			}
			else
			{
				gds = CompositeMarkingElsavan;
			}
			var m = Regex.Match(compositeMarking, string.Format(CompositeMarkingRegex, gds), RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (m.Success)
			{
				// A tag with nothing after "=" means the GDS has no marking, so empty text is
				// returned instead of throwing on an empty prefix.
				if (string.IsNullOrEmpty(m.Value))
				{
					return string.Empty;
				}

				return GetTextFromMarking(m.Value, bookingFile);
			}
			// Text with no matching tag is treated as literal and returned unchanged.
			return compositeMarking;
		}

		/// <summary>
		/// Semicolons are normalised first, then the GDS-specific reader turns the pattern into
		/// numbered entries read from CurrentBookingFile.
		/// </summary>
		public Dictionary<int, string> GetEntriesFromPattern(string pattern)
		{
			pattern = pattern.CleanSemiColons();
			if (traveldataService.CurrentGds == Gds.Apollo)
			{	
				return new ApolloPnrCommandReader(traveldataService).ReadPnrCommandFromPattern(pattern, CurrentBookingFile);
			}
			else if (traveldataService.CurrentGds == Gds.Elsavan)
			{
				return new ElsavanPnrCommandReader().ReadPnrCommandFromPattern(pattern, CurrentBookingFile);
			}
			throw new ArgumentException(Resources.Marking_not_supported);
		}

		/// <summary>
		/// Walks the template line by line. A line containing a placeholder is replaced by booking
		/// file data, and any other non-blank line is sent to the terminal as a command. j numbers
		/// the output entries as "j. text".
		/// </summary>
		public string GetSnapshot(string fullDefaultValue)
		{
			var factory = traveldataService.CurrentFactory;
			string snapshot = string.Empty;
			int j = 1;
			if (!string.IsNullOrEmpty(fullDefaultValue))
			{
				if (CurrentBookingFile != null)
				{
					// Lines are split on '\n' only, so a trailing '\r' stays on each line. It is
					// not removed before the line is sent as a command.
					foreach (var s in fullDefaultValue.Split('\n').ToList())
					{
						if (!s.Trim().Equals(string.Empty))
						{
							// Placeholders are matched against an upper-cased copy of the line, so
							// they are case-insensitive. Only the first placeholder found in the
							// branch order applies to a line.
							if (s.ToUpper().Contains(PNRSSRMEAL))
							{
								snapshot += GetSpecificSSR(MEAL, j);
							}
							else if (s.ToUpper().Contains(PNRSSRWHEEL))
							{
								snapshot += GetSpecificSSR(WHEEL, j);
							}
							else if (s.ToUpper().Contains(PNRSSRAPIS))
							{
								snapshot += GetSpecificSSR(DOCS, j);
								snapshot += GetSpecificSSR(DOCO, j);
								snapshot += GetSpecificSSR(DOCA, j);
							}
							else if (s.ToUpper().Contains(PNRSSRALL))
							{
								// An empty type makes GetSpecificSSR return every manual SSR.
								snapshot += GetSpecificSSR(string.Empty, j);
							}
							else if (s.ToUpper().Contains(PNRSSRCARRIERS) || s.ToUpper().Contains(PNRCARRIERS))
							{
								// Writes one numbered line per filed fare, holding its plating
								// carrier code.
								foreach (var filedFare in CurrentBookingFile.FiledFares)
								{
									snapshot += j + DOTSPACE + filedFare.PlatingCarrier.Code + Environment.NewLine;
									j++;
								}
							}
							else if (s.ToUpper().Contains(PNRTICKETISUE))
							{
								snapshot += this.GetTicketIssue(j);
							}
							else
							{
								// The response lines are joined with newlines. Aggregate has no
								// seed, so it throws if the command returns no lines.
								var response = factory.SendTerminalCommand(s, "MD", string.Empty, ")>", string.Empty, true).ToList();
								var responseText = response.Aggregate((first, second) => first + Environment.NewLine + second);
								responseText = j + DOTSPACE + responseText;
								snapshot += responseText + Environment.NewLine;
								j++;
							}
						}
					}
				}
			}

			return snapshot;
		}

		/// <summary>
		/// Builds the ticketing field text: "TAU/" for a finalized ticket, "T/" otherwise, then an
		/// optional DDMMM/ date and the issue text. For example, FinalizeTicket on 15 March with
		/// text "ABC" and count 3 gives "3. TAU/15MAR/ABC".
		/// </summary>
		public string GetTicketIssue(int count)
		{
			string tktIssuedText = string.Empty;
			if (CurrentBookingFile != null)
			{
				if (CurrentBookingFile.TicketIssue == null)
				{
					return string.Empty;
				}
				// An issuance type of None means there is no ticketing field to show, which is the
				// same as having no ticket issue at all.
				if (CurrentBookingFile.TicketIssue != null && CurrentBookingFile.TicketIssue.IssuanceType == TicketIssuance.None)
				{
					return string.Empty;
				}
				var ti = CurrentBookingFile.TicketIssue;
				if (ti.IssuanceType == TicketIssuance.FinalizeTicket)
				{
					tktIssuedText = TAU;
				}
				else
				{
					//Ticketing on Hold
					tktIssuedText = Toblique;
				}
				if (ti.ActionDateTime != null)
				{
					// A date equal to DateTime.MinValue is treated as unset, so no date part is
					// added.
					if (!ti.ActionDateTime.Date.ToString(ddMMMyy, CultureInfo.InvariantCulture).Equals(MinDate, StringComparison.OrdinalIgnoreCase))
					{
						tktIssuedText = tktIssuedText + (ti.ActionDateTime.Date.ToString(ddMMM, CultureInfo.InvariantCulture)).ToUpper() + Divide;
					}
				}
				if (!string.IsNullOrEmpty(ti.Text))
				{
					tktIssuedText += ti.Text;
				}
				if (!string.IsNullOrEmpty(tktIssuedText))
				{
					tktIssuedText = count + DOTSPACE + tktIssuedText;
					count++;
				}
			}
			return tktIssuedText;
		}

		/// <summary>
		/// Selects manual SSRs whose code contains ssrType as a case-sensitive substring, or all of
		/// them when ssrType is empty. Each one becomes a numbered line starting at count. For
		/// example, two MEAL entries with count 1 give "1. …" and "2. …".
		/// </summary>
		public string GetSpecificSSR(string ssrType, int count)
		{
			string specificSSR = string.Empty;
			List<BookingFileManualSsr> specificSSRData = new List<BookingFileManualSsr>();
			if (!string.IsNullOrEmpty(ssrType))
			{
				// Entries with a null Code are skipped so that Contains is never called on null.
				specificSSRData = CurrentBookingFile.ManualSsrs.ToList().Where(s => s.Code != null && s.Code.Contains(ssrType)).ToList();
			}
			else
			{
				specificSSRData = CurrentBookingFile.ManualSsrs.ToList();
			}

			specificSSRData.ForEach(item =>
			{
				specificSSR = specificSSR + count + DOTSPACE + item.Text + Environment.NewLine;
				count++;
			});
			return specificSSR;
		}

		/// <summary>
		/// Makes one ticket-display request per passenger. The Apollo mode adds *HTE history on top
		/// of that. The cast throws if the current factory is not a ElsavanFactory.
		/// </summary>
		public List<TicketInfo> GetTicketInfo(BookingFile bookingFile)
		{
			// A null factory skips all requests and yields an empty list.
			var factory = (ElsavanFactory)traveldataService.CurrentFactory;
			var dicTics = new List<TicketInfo>();
			if (factory != null)
			{
				foreach (var pax in bookingFile.Passengers)
				{
					// Each passenger gets a separate TicketInfoDisplay request keyed by name
					// numbers. ConstructTicket appends every ticket found in the reply to dicTics.
					var xTicketLookupRequest = GenerateTicketRequest(pax, bookingFile.RecordLocator);
					var response = factory.SendNativeXmlRequest(xTicketLookupRequest);
					var xRes = response.ConvertToXElement();
					ConstructTicket(pax.LastName + ", " + pax.FirstName, xRes, dicTics, bookingFile);
				}
				if (factory.ApolloMode)
				{
					//Additionals
					CompleteAdditionalTicketInfo(dicTics, factory);
				}
			}
			return dicTics;
		}

		/// <summary>
		/// Sends *HTE and scans its lines. A "TKT:" line fills the matching ticket from the whole
		/// *HTE response and ends the scan. A "*TEnnn" line sends that command and fills a ticket
		/// from its own response, adding a new TicketInfo when no ticket with that number exists.
		/// </summary>
		private void CompleteAdditionalTicketInfo(List<TicketInfo> dicTics, ElsavanFactory factory)
		{
			var additionalLines = factory.SendTerminalCommand("*HTE", "MD", string.Empty, ")>", string.Empty, true);
			foreach (var line in additionalLines)
			{
				//TWO OPTIONS EXIST
				//1. TICKET NUMBER AS STARTING POINT
				var match = Regex.Match(line, @"TKT\:\s(?<TICKET>\d\d\d\s\d\d\d\d\s\d\d\d\d\d\d)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

				if (match.Success)
				{
					// The spaced 3-4-6 digit form is collapsed to match the stored ticket numbers;
					// for example, "001 2345 678901" becomes "0012345678901".
					var responseTicketNumber = match.Groups["TICKET"].Value.Replace(" ", string.Empty);
					var ticketToComplete = dicTics.FirstOrDefault(t => t.TicketNumer.Equals(responseTicketNumber, StringComparison.InvariantCultureIgnoreCase));
					if (ticketToComplete != null)
					{
						//Complete data for existing ticket.
						FillTicket(currentBookingFile, ticketToComplete, additionalLines);
					}
					else
					{
						ticketToComplete = new TicketInfo { TicketNumer = responseTicketNumber };
						FillTicket(currentBookingFile, ticketToComplete, additionalLines);
					}
					break;
				}
				//2. *TEXX AS STARTING POINT
				var matchStandAlone = Regex.Match(line, @"(?<COMMAND>\*TE\d\d\d)·\s*[A-Z//]*\s*(?<NUMBER>\d*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
				if (matchStandAlone.Success)
				{
					var standAloneTicketLines = factory.SendTerminalCommand(matchStandAlone.Groups["COMMAND"].Value, "MD", string.Empty, ")>", string.Empty, true);
					var responseTicketNumber = matchStandAlone.Groups["NUMBER"].Value;
					var ticketToComplete = dicTics.FirstOrDefault(t => t.TicketNumer.Equals(responseTicketNumber, StringComparison.InvariantCultureIgnoreCase));
					if (ticketToComplete != null)
					{
						//Complete data for existing ticket.
						FillTicket(currentBookingFile, ticketToComplete, standAloneTicketLines);
					}
					else
					{
						ticketToComplete = new TicketInfo { TicketNumer = responseTicketNumber };
						dicTics.Add(ticketToComplete);
						FillTicket(currentBookingFile, ticketToComplete, standAloneTicketLines);
					}
				}
			}
		}

		/// <summary>
		/// Reads history lines into the ticket. Segment lines add booking file air segments, but
		/// only when the ticket had no segment list on entry. All other lines pass through a chain
		/// of pattern tests in which the first match wins.
		/// </summary>
		private static void FillTicket(BookingFile currentBf, TicketInfo ticketToComplete, ReadOnlyCollection<string> lines)
		{
			// Evaluated once before the loop, so segments created during this call do not stop
			// later segment lines from being added.
			var segmentsAlreadyFilled = !(ticketToComplete.AirSegments == null);
			foreach (var line in lines)
			{
				var mSeg = TicketSegmentRegex.Match(line);
				if (mSeg.Success && !segmentsAlreadyFilled)
				{
					try
					{
						if (ticketToComplete.AirSegments == null)
						{
							ticketToComplete.AirSegments = new List<AirSegment>();
						}
						var segnum = Int32.Parse(mSeg.Groups["SEGMENTNUMBER"].Value);
						// SingleOrDefault throws when two air segments share a number. The catch
						// logs that and moves on to the next line.
						var bfSegment = currentBf.AirSegments.SingleOrDefault(s => s.SegmentNumber == segnum);
						if (bfSegment != null)
						{
							ticketToComplete.AirSegments.Add(bfSegment);
						}
					}
					catch (Exception e)
					{
						Logger.LogException(e);
					}
					// A line taken as a segment line is not tested against the other patterns.
					continue;
				}
				// The line after the first "TOTAL CUR amount" line is taken as the endorsement.
				// This check sits outside the chain, so the same line can still set TotalAmount
				// below.
				if (Regex.Match(line, @"^TOTAL\s+\w{3}\s+\d+").Success && string.IsNullOrEmpty(ticketToComplete.Endorsement1))
				{
					var currentIndex = lines.IndexOf(line);
					var nextIndex = currentIndex + 1;
					ticketToComplete.Endorsement1 = lines[nextIndex].Trim();
				}

				// Each line sets at most one of vendor locator, plating data, tour code, issue
				// date or total, in this order. For example, "ISSUED: 15MAR24" sets IssueDate to
				// "15MAR24" only if it is still empty.
				var rlocMatch = Regex.Match(line, @"RLOC\s*..\s(?<RECLOC>[A-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
				if (rlocMatch.Success)
					ticketToComplete.VendorLocator = rlocMatch.Groups["RECLOC"].Value;
				else
				{
					var platingMatch = Regex.Match(line, @"PSEUDO\:\s(?<PCC>[A-Z0-9]*)\s*PLATING\sCARRIER:\s(?<CARRIER>..)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
					if (platingMatch.Success)
					{
						ticketToComplete.TicketingPCC = platingMatch.Groups["PCC"].Value;
						ticketToComplete.PlatingCarrier = platingMatch.Groups["CARRIER"].Value;
					}
					else
					{
						var tourCodeMatch = Regex.Match(line, @"TOUR\sCODE\:\s(?<TOURCODE>[A-Z0-9]*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
						if (tourCodeMatch.Success)
						{
							ticketToComplete.TourCode = tourCodeMatch.Groups["TOURCODE"].Value;
						}
						else
						{
							var issueDateMatch = Regex.Match(line, @"ISSUED:\s(?<ISSUEDATE>\d{1,2}\w{3}\d{2})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
							if (issueDateMatch.Success && string.IsNullOrEmpty(ticketToComplete.IssueDate))
							{
								ticketToComplete.IssueDate = issueDateMatch.Groups["ISSUEDATE"].Value;
							}
							else
							{
								// This pattern needs the whole line to be "TOTAL", a 3-character
								// currency and an amount. For example, "TOTAL USD 512.30" gives
								// "512.30".
								var totalAmountMatch = Regex.Match(line, @"^TOTAL\s\w{3}\s*(?<AMOUNT>\d*\.{0,1}\d*)$",
									RegexOptions.IgnoreCase | RegexOptions.Compiled);
								if (totalAmountMatch.Success && string.IsNullOrEmpty(ticketToComplete.TotalAmount))
								{
									ticketToComplete.TotalAmount = totalAmountMatch.Groups["AMOUNT"].Value;
								}
							}
						}
					}
				}
			}
			//completing values that are not retrieved from Apollo
			if (string.IsNullOrEmpty(ticketToComplete.FOPType))
			{
				ticketToComplete.FOPType = "4"; //CA by default
			}
		}

		/// <summary>
		/// Delegates to the PnrHelper core; this service does not clear its own stored file here.
		/// </summary>
		public void IgnoreCurrentBookingFile()
		{
			PnrHelper.Instance.Core.IgnoreBookingFile();
		}

		/// <summary>
		/// The refresh runs on the UI dispatcher because it reads the current terminal control's
		/// connection. Invoke blocks until it finishes, so the getter below returns the refreshed
		/// file.
		/// </summary>
		public BookingFile RetrieveCurrentBookingFile()
		{

			Application.Current.Dispatcher.Invoke(() =>
			{
				CurrentBookingFile = PnrHelper.Instance.RefreshCurrentBookingFile(UIHelper.Instance.CurrentTEControl.Connection);
			});

			return CurrentBookingFile;
		}

		public BookingFile RetrieveCurrentBookingFileInfo()
		{
			return PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
		}

		public void RefreshCurrentBookingFile()
		{
			PnrHelper.Instance.RefreshCurrentBookingFile();
		}

		/// <summary>
		/// Subscribers are notified only for non-null booking files.
		/// </summary>
		private void OnBookingFileChanged(BookingFile bookingFile)
		{
			if (OnBookingFileChangedEvent != null && bookingFile != null)
			{
				OnBookingFileChangedEvent(this, new BookingChangedEventArgs { NewBookingFile = bookingFile });
			}
		}

		/// <summary>
		/// The first pass uses the FREETEXT of the marking as a regex on every remark, regardless
		/// of category. If that finds nothing, or capture group 1 is empty, a pattern built by
		/// GetRegexExpression is used, and the remark's category must also match. The result is the
		/// first capture group.
		/// </summary>
		private string GetNotepadTextFromMarkingApollo(string marking)
		{
			Regex notePadRegex;
			if (CurrentBookingFile.Remarks == null)
			{
				return string.Empty;
			}
			var match = Fenvato.GallaDor.Utils.Constants.Constants.ApoloNotepadRegex.Match(marking);
			var category = match.Groups["TYPE"].Value;
			var identifierString = match.Groups["FREETEXT"].Value;
			if (!string.IsNullOrEmpty(category))
			{
				// Slashes are removed from the category so it can be compared with remark
				// categories.
				category = category.Replace("/", string.Empty);
			}
			try
			{
				notePadRegex = new Regex(identifierString, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			}
			catch (Exception)
			{
				// When the text is not a valid regex, the empty regex matches any remark but has
				// no group 1, so control always moves to the second pass.
				notePadRegex = new Regex(string.Empty);
			}

			var remark =
				CurrentBookingFile.Remarks.FirstOrDefault(
					r => notePadRegex.IsMatch(r.Text));

			if (remark == null || string.IsNullOrEmpty(notePadRegex.Match(remark.Text).Groups[1].Value))
			{
				notePadRegex = new Regex(GetRegexExpression(identifierString),
					RegexOptions.IgnoreCase | RegexOptions.Compiled);
				remark =
					CurrentBookingFile.Remarks.FirstOrDefault(
						r => (string.IsNullOrEmpty(r.Category) && string.IsNullOrEmpty(category) || category.Equals(r.Category, StringComparison.InvariantCultureIgnoreCase))
						&& notePadRegex.IsMatch(r.Text));
			}

			if (remark != null)
			{
				return notePadRegex.Match(remark.Text).Groups[1].Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Uses the same two-pass lookup as the notepad resolver, but on invoice remarks. If that
		/// still finds nothing and the marking has no category, a third try accepts remarks with
		/// category "T".
		/// </summary>
		private string GetInvoiceTextFromMarkingApollo(string marking)
		{
			Regex invoiceRemarkRegex;
			if (CurrentBookingFile.InvoiceRemarks == null)
			{
				return string.Empty;
			}

			var match = ApolloInvoiceRemarkRegex.Match(marking);
			var category = match.Groups["CAT"].Value;
			var identifierString = match.Groups["TEXT"].Value;
			try
			{
				invoiceRemarkRegex = new Regex(identifierString, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			}
			catch (Exception)
			{
				invoiceRemarkRegex = new Regex(string.Empty);
			}

			BookingFileRemark remark = null;
			// After the null check at the top, this condition can only be true if
			// CurrentBookingFile changes between reads, because the property is read again.
			if (CurrentBookingFile == null || CurrentBookingFile != null && CurrentBookingFile.InvoiceRemarks == null)
			{
				return string.Empty;
			}
			remark = CurrentBookingFile.InvoiceRemarks.FirstOrDefault(r => invoiceRemarkRegex.IsMatch(r.Text));
			if (remark == null || string.IsNullOrEmpty(invoiceRemarkRegex.Match(remark.Text).Groups[1].Value))
			{
				invoiceRemarkRegex = new Regex(GetRegexExpression(identifierString),
					RegexOptions.IgnoreCase | RegexOptions.Compiled);
				remark =
					CurrentBookingFile.InvoiceRemarks.FirstOrDefault(
						r => r.Category != null && r.Category.Equals(category, StringComparison.InvariantCultureIgnoreCase) && invoiceRemarkRegex.IsMatch(r.Text));
			}
			if (remark == null && string.IsNullOrEmpty(category))
			{
				remark =
	CurrentBookingFile.InvoiceRemarks.FirstOrDefault(
		r => r.Category != null && r.Category.Equals("T", StringComparison.InvariantCultureIgnoreCase) && invoiceRemarkRegex.IsMatch(r.Text));
			}
			if (remark != null)
			{
				return invoiceRemarkRegex.Match(remark.Text).Groups[1].Value;
			}
			return string.Empty;
		}

		/// <summary>
		/// Removes "NP." and an optional 1–2 character category ending in '*'. For example,
		/// "NP.D*REF $$$" leaves the text "REF $$$" with category "D". That category is rewritten
		/// as "*D" before remarks are compared.
		/// </summary>
		private string GetNotepadTextFromMarkingElsavan(string marking)
		{
			Regex notePadRegex;
			if (CurrentBookingFile.Remarks == null)
			{
				return string.Empty;
			}
			marking = marking.Replace("NP.", string.Empty);
			var catResult = Regex.Match(marking, @"^((?<CAT>[A-Z0-9]{1,2})\*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (!string.IsNullOrEmpty(catResult.Groups["CAT"].Value))
			{
				// Removes the category characters before the '*', then the '*' itself. With
				// "D*REF", posIniCat is 0 and posFinCat is 1, giving "*REF" and then "REF".
				var posIniCat = marking.IndexOf(catResult.Value, StringComparison.InvariantCulture);
				var posFinCat = marking.IndexOf('*');
				if (posFinCat > posIniCat)
				{
					marking = marking.Remove(posIniCat, posFinCat - posIniCat);
				}
				if (marking.StartsWith("*"))
				{
					marking = marking.Substring(1);
				}
			}
			string category = string.Empty;
			if (catResult.Groups["CAT"].Value.Equals("D"))
			{
				category = "*D";
			}
			else
			{
				category = catResult.Groups["CAT"].Value;
			}
			try
			{
				notePadRegex = new Regex(marking, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			}
			catch (Exception)
			{
				notePadRegex = new Regex(string.Empty);
			}

			if (CurrentBookingFile.Remarks != null)
			{
				var remark =
				CurrentBookingFile.Remarks.FirstOrDefault(
					r => notePadRegex.IsMatch(r.Text));

				if (remark == null || string.IsNullOrEmpty(notePadRegex.Match(remark.Text).Groups[1].Value))
				{
					notePadRegex = new Regex(GetRegexExpression(marking),
						RegexOptions.IgnoreCase | RegexOptions.Compiled);
					remark =
						CurrentBookingFile.Remarks.FirstOrDefault(
							r => notePadRegex.IsMatch(r.Text)
							     && (string.IsNullOrEmpty(r.Category) && string.IsNullOrEmpty(category) || category.Equals(r.Category, StringComparison.InvariantCultureIgnoreCase)));
				}

				if (remark != null)
				{
					return notePadRegex.Match(remark.Text).Groups[1].Value;
				}
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Removes "DI." and an optional 1–2 character category ending in '-'. For example,
		/// "DI.FA-FARE $$$" searches for "FARE $$$" in invoice remarks of category "FA", using the
		/// same two-pass lookup.
		/// </summary>
		private string GetInvoiceTextFromMarkingElsavan(string marking)
		{
			Regex invoiceRemarkRegex;
			if (CurrentBookingFile.InvoiceRemarks == null)
			{
				return string.Empty;
			}
			marking = marking.Replace("DI.", string.Empty);
			var category = Regex.Match(marking, @"^((?<CAT>[A-Z0-9]{1,2})-)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
			if (!string.IsNullOrEmpty(category.Value))
			{
				//We need to remove the category in order to compare appropiate text
				marking = marking.Replace(category.Value, string.Empty);
			}
			try
			{
				invoiceRemarkRegex = new Regex(marking, RegexOptions.IgnoreCase | RegexOptions.Compiled);
			}
			catch (Exception)
			{
				invoiceRemarkRegex = new Regex(string.Empty);
			}

			if (CurrentBookingFile.InvoiceRemarks != null)
			{
				var remark =
				CurrentBookingFile.InvoiceRemarks.FirstOrDefault(
					r => invoiceRemarkRegex.IsMatch(r.Text));

				if (remark == null || string.IsNullOrEmpty(invoiceRemarkRegex.Match(remark.Text).Groups[1].Value))
				{
					invoiceRemarkRegex = new Regex(GetRegexExpression(marking),
						RegexOptions.IgnoreCase | RegexOptions.Compiled);
					remark =
						CurrentBookingFile.InvoiceRemarks.FirstOrDefault(
							r => invoiceRemarkRegex.IsMatch(r.Text)
							     && (string.IsNullOrEmpty(r.Category) && string.IsNullOrEmpty(category.Groups["CAT"].Value) || category.Groups["CAT"].Value.Equals(r.Category, StringComparison.InvariantCultureIgnoreCase)));
				}

				if (remark != null)
				{
					// Elsavan invoice text returns "@" as "."; this applies only to the value
					// found here.
					return invoiceRemarkRegex.Match(remark.Text).Groups[1].Value.Replace("@", ".");
				}
				return string.Empty;
			}
			return string.Empty;
		}

		/// <summary>
		/// Builds one TicketInfo per GenQuoteDetails element in the reply. ETicketNum,
		/// EndorsementBox and FareConstruction elements are paired with it by index, so the reply
		/// must list them in the same order. Only tickets with both a carrier and a ticket number
		/// are added.
		/// </summary>
		private void ConstructTicket(string psgName, XElement xRes, List<TicketInfo> dicTics, BookingFile bookingFile)
		{
			var xDoc = new XmlDocument();
			xDoc.LoadXml(xRes.ToString());
			var xNodes = xDoc.GetElementsByTagName("ETicketNum");
			var xGenQuoteDetails = xDoc.GetElementsByTagName("GenQuoteDetails");
			var xEndorsementBoxs = xDoc.GetElementsByTagName("EndorsementBox");
			var xFareConstructs = xDoc.GetElementsByTagName("FareConstruction");
			var xOtherFOP = xDoc.GetElementsByTagName("OtherFOP");
			var xCreditCardFOP = xDoc.GetElementsByTagName("CreditCardFOP");
			for (var genQuoteDetailsIndex = 0; genQuoteDetailsIndex < xGenQuoteDetails.Count; genQuoteDetailsIndex++)
			{
				var xGenQuoteDetail = xGenQuoteDetails[genQuoteDetailsIndex];
				var xNode = xNodes[genQuoteDetailsIndex];
				XmlNode xEndorsementBox = xEndorsementBoxs[genQuoteDetailsIndex];
				XmlNode xFareConstruct = xFareConstructs[genQuoteDetailsIndex];
				// The form of payment is found by ticket number rather than by index, because
				// OtherFOP and CreditCardFOP elements are listed separately.
				XmlNode xFOP = GetTargetNode(xNode.SelectSingleNode("FirstTkNum").InnerText, xOtherFOP, xCreditCardFOP);
				var tic = new TicketInfo();
				if (xGenQuoteDetail.SelectSingleNode("TotAmt") != null)
				{
					tic.TotalAmount = xGenQuoteDetail.SelectSingleNode("TotAmt").InnerText;
				}
				if (xGenQuoteDetail.SelectSingleNode("BaseFareAmt") != null)
				{
					tic.BaseAmount = xGenQuoteDetail.SelectSingleNode("BaseFareAmt").InnerText;
				}
				if (xEndorsementBox != null && xEndorsementBox.SelectSingleNode("Endors1") != null)
				{
					tic.Endorsement1 = xEndorsementBox.SelectSingleNode("Endors1").InnerText;
				}
				if (xFareConstruct.SelectSingleNode("FareConstructText") != null)
				{
					tic.FareConstructText = xFareConstruct.SelectSingleNode("FareConstructText").InnerText;
				}
				tic.CardHolderName = psgName;
				if (xFOP != null && xFOP.SelectSingleNode("ID") != null)
				{
					tic.FOPType = xFOP.SelectSingleNode("ID").InnerText;
				}
				// FOPID is used only when no ID element supplied the form-of-payment type.
				if (xFOP != null && tic.FOPType == null && xFOP.SelectSingleNode("FOPID") != null)
				{
					tic.FOPType = xFOP.SelectSingleNode("FOPID").InnerText;
				}
				if (xFOP != null && xFOP.SelectSingleNode("Acct") != null)
				{
					// An account shorter than 16 characters is replaced by the booking file's card
					// number when one exists. Otherwise the card number is left unset.
					if (xFOP.SelectSingleNode("Acct").InnerText.Length < 16)
					{
						if (bookingFile != null && bookingFile.FormOfPayment != null && bookingFile.FormOfPayment.CreditCardNumber != null)
						{
							//We have to complete the information
							tic.CardNumber = bookingFile.FormOfPayment.CreditCardNumber;
						}
					}
					else
					{
						tic.CardNumber = xFOP.SelectSingleNode("Acct").InnerText;
					}
				}
				if (xFOP != null && xFOP.SelectSingleNode("ExpDt") != null)
				{
					tic.Expiry = xFOP.SelectSingleNode("ExpDt").InnerText;
					DateTime lExpiry;
					if (DateTime.TryParseExact(tic.Expiry, "MMyy", CultureInfo.InvariantCulture, DateTimeStyles.None,
						out lExpiry))
					{
						// An "MMyy" expiry such as "0526" parses as 1 May 2026 and is rewritten in
						// ddMMMyy using the current culture.
						tic.Expiry = lExpiry.ToString(ddMMMyy);
					}
				}
				if (xFOP != null && xFOP.SelectSingleNode("Vnd") != null)
				{
					tic.Vendor = xFOP.SelectSingleNode("Vnd").InnerText;
				}
				if (xFOP != null && xFOP.SelectSingleNode("AddlDataIDAry") != null && !string.IsNullOrEmpty(tic.FOPType))
				{
					//We need to check that the FOP is CC
					if (tic.FOPType.Equals("01") || tic.FOPType.Equals("05"))
					{
						if (xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID") != null && xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("Dt") != null)
						{
							tic.InvoiceNumber = xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("Dt").InnerText;
							if (tic.FOPType == null && xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("ID") != null)
							{
								tic.FOPType = xFOP.SelectSingleNode("AddlDataIDAry").SelectSingleNode("AddlDataID").SelectSingleNode("ID").InnerText;
							}
						}
					}
				}
				if (xNode.SelectSingleNode("Dt") != null)
				{
					tic.IssueDate = xNode.SelectSingleNode("Dt").InnerText;
					//Need to convert Date in Format ddMMyy to ddMMMyy
					DateTime dtIssue;
					// A date without a year is parsed as this year, so a result later than now is
					// moved back one year. For example, on 10 January "20DEC" becomes 20 December
					// of the previous year.
					if (DateTime.TryParse(tic.IssueDate, out dtIssue))
					{
						DateTime ldtNow = DateTime.Now;
						if (dtIssue > ldtNow)
						{
							dtIssue = dtIssue.AddYears(-1);
						}
						tic.IssueDate = dtIssue.ToString(ddMMMyy);
					}
				}
				if (xNode.SelectSingleNode("AirV") != null && xNode.SelectSingleNode("FirstTkNum") != null)
				{
					// The ticket number is the validating carrier code followed by the first
					// ticket number.
					tic.TicketNumer = xNode.SelectSingleNode("AirV").InnerText + xNode.SelectSingleNode("FirstTkNum").InnerText;
					PopulateTicketObjectWithAdditionals(tic.TicketNumer, tic, bookingFile);
					dicTics.Add(tic);
				}
			}
		}

		/// <summary>
		/// Copies data from filed fares whose first passenger entry holds this ticket number:
		/// plating carrier, the first vendor locator for that carrier, ticketing PCC, a fallback
		/// issue date and the fare's air segments, in fare order.
		/// </summary>
		private void PopulateTicketObjectWithAdditionals(string ticketNumber, TicketInfo objTic, BookingFile bookingFile)
		{
			foreach (AirFiledFareQuote filedFare in bookingFile.FiledFares)
			{
				if (filedFare.AdditionalPassengerInformation != null && filedFare.AdditionalPassengerInformation.Count > 0 && ticketNumber.Equals(filedFare.AdditionalPassengerInformation[0].TicketNumber))
				{
					objTic.PlatingCarrier = filedFare.PlatingCarrier.Code;
					if (bookingFile.VendorLocators != null && bookingFile.VendorLocators.Count > 0)
					{
						var vendorLocator =
							bookingFile.VendorLocators.Where(
								vl => vl.Vendor.Code == filedFare.PlatingCarrier.Code);
						if (vendorLocator != null && (vendorLocator.FirstOrDefault() != null))
						{
							objTic.VendorLocator = vendorLocator.FirstOrDefault().RecordLocator;
						}
					}
					objTic.TicketingPCC = filedFare.TicketingAgencyPcc;
					if (bookingFile.TicketIssue != null && !string.IsNullOrEmpty(bookingFile.TicketIssue.Text) && bookingFile.TicketIssue.Text.Length > 11)
					{
						if (objTic.IssueDate == null)
						{
							// Takes five characters from index 4 of the ticket issue text. For a
							// text shaped like "TAU/15MAR/…", that is "15MAR".
							objTic.IssueDate = bookingFile.TicketIssue.Text.Substring(4, 5);
							DateTime dtIssue;
							if (DateTime.TryParse(objTic.IssueDate, out dtIssue))
							{
								DateTime ldtNow = DateTime.Now;
								if (dtIssue > ldtNow)
								{
									dtIssue = dtIssue.AddYears(-1);
								}
								objTic.IssueDate = dtIssue.ToString(ddMMMyy);
							}
						}
					}
					var airSegments = new List<AirSegment>();
					// Segment numbers not found among the booking file's air segments are skipped.
					foreach (int segNum in filedFare.SegmentNumbers)
					{
						AirSegment segment = bookingFile.AirSegments.ToList().Find(s => s.SegmentNumber == segNum);
						if (segment != null)
						{
							airSegments.Add(segment);
						}
					}
					objTic.AirSegments = airSegments;
				}
			}
		}

		/// <summary>
		/// For each form-of-payment node, walks back through previous siblings to the nearest
		/// ETicketNum and compares its FirstTkNum. OtherFOP nodes are searched before CreditCardFOP
		/// nodes, and the first match is returned.
		/// </summary>
		private XmlNode GetTargetNode(string ticNum, XmlNodeList OtherFOP, XmlNodeList CreditCardFOP)
		{
			foreach (XmlNode node in OtherFOP)
			{
				XmlNode parent = node;
				while (parent.PreviousSibling.Name != "ETicketNum")
				{
					parent = parent.PreviousSibling;
				}
				parent = parent.PreviousSibling;
				if (parent.SelectSingleNode("FirstTkNum").InnerText == ticNum)
				{
					return node;
				}
			}
			foreach (XmlNode node in CreditCardFOP)
			{
				XmlNode parent = node;
				while (parent.PreviousSibling.Name != "ETicketNum")
				{
					parent = parent.PreviousSibling;
				}
				parent = parent.PreviousSibling;
				if (parent.SelectSingleNode("FirstTkNum").InnerText == ticNum)
				{
					return node;
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a TicketInfoDisplay_10 request for the current PNR with data ID "TA", for
		/// electronic tickets ("E"). The passenger is identified by last-name, first-name and
		/// absolute numbers, each padded to two digits, so 1 becomes "01".
		/// </summary>
		private XmlDocument GenerateTicketRequest(Person pax, string recLoc)
		{
			var xDoc = new XmlDocument();
			XmlNode root = xDoc.CreateElement("TicketInfoDisplay_10");
			xDoc.AppendChild(root);
			XmlNode xPNRBFRetrieveModsMod = xDoc.CreateElement("PNRBFRetrieveMods");
			root.AppendChild(xPNRBFRetrieveModsMod);
			XmlNode xCurrentPNR = xDoc.CreateElement("CurrentPNR");
			xPNRBFRetrieveModsMod.AppendChild(xCurrentPNR);
			XmlNode xRequiredData = xDoc.CreateElement("RequiredData");
			xPNRBFRetrieveModsMod.AppendChild(xRequiredData);
			XmlNode xPNRDataIDAry = xDoc.CreateElement("PNRDataIDAry");
			xRequiredData.AppendChild(xPNRDataIDAry);
			XmlNode xPNRDataID = xDoc.CreateElement("PNRDataID");
			xPNRDataIDAry.AppendChild(xPNRDataID);
			xPNRDataID.AppendChild(xDoc.CreateTextNode("TA"));
			XmlNode xValidTicketInfoMods = xDoc.CreateElement("ValidTicketInfoMods");
			root.AppendChild(xValidTicketInfoMods);
			XmlNode xAssocPsgrs = xDoc.CreateElement("AssocPsgrs");
			xValidTicketInfoMods.AppendChild(xAssocPsgrs);
			XmlNode xPsgrAry = xDoc.CreateElement("PsgrAry");
			xAssocPsgrs.AppendChild(xPsgrAry);
			XmlNode xPsgr = xDoc.CreateElement("Psgr");
			xPsgrAry.AppendChild(xPsgr);
			XmlNode xLNameNum = xDoc.CreateElement("LNameNum");
			xPsgr.AppendChild(xLNameNum);
			XmlNode xPsgrNum = xDoc.CreateElement("PsgrNum");
			xPsgr.AppendChild(xPsgrNum);
			XmlNode xAbsNameNum = xDoc.CreateElement("AbsNameNum");
			xPsgr.AppendChild(xAbsNameNum);
			xLNameNum.AppendChild(xDoc.CreateTextNode(pax.LastNameNumber.ToString("00")));
			xPsgrNum.AppendChild(xDoc.CreateTextNode(pax.FirstNameNumber.ToString("00")));
			xAbsNameNum.AppendChild(xDoc.CreateTextNode(pax.PassengerNumber.ToString("00")));
			XmlNode xTicketTypeMod = xDoc.CreateElement("TicketTypeMod");
			xValidTicketInfoMods.AppendChild(xTicketTypeMod);
			XmlNode xTicketType = xDoc.CreateElement("TicketType");
			xTicketTypeMod.AppendChild(xTicketType);
			xTicketType.AppendChild(xDoc.CreateTextNode("E"));
			return xDoc;
		}

		/// <summary>
		/// Turns a marking into a regex whose first group captures the wanted text. Each '*'
		/// matches one character, and a run of '$' captures exactly that many characters. For
		/// example, "TKT*$$$$ END" becomes "TKT.(.{4}) END", and "REF" becomes "REF(.*)".
		/// </summary>
		private string GetRegexExpression(string identifierString)
		{
			identifierString = Regex.Escape(identifierString);
			identifierString = identifierString.Replace(@"\*", ".");
			// Removing every backslash undoes the escaping, so characters such as '.' or '(' in
			// the marking act as regex syntax in the result.
			identifierString = identifierString.Replace(@"\", string.Empty);
			string regexExpr;
			int iniDollar = identifierString.IndexOf("$", StringComparison.InvariantCultureIgnoreCase);
			if (iniDollar != -1)
			{
				int finDollar = identifierString.LastIndexOf("$", StringComparison.InvariantCultureIgnoreCase);
				// The span runs from the first '$' to the last, so any characters between separate
				// '$' runs are counted in the capture width.
				var dollars = identifierString.Substring(iniDollar, finDollar - iniDollar + 1);
				var splitText = identifierString.Split(new[] { dollars }, StringSplitOptions.None);
				// When nothing follows the '$' span, ".*" is appended in its place.
				regexExpr = splitText.First() + @"(.{" + dollars.Length + @"})" +
							(string.IsNullOrEmpty(splitText.Last()) ? ".*" : splitText.Last());
			}
			else
			{
				regexExpr = identifierString + "(.*)";
			}
			return regexExpr;
		}
		/// <summary>
		/// Raised by PnrHelper whenever a booking file is displayed. The file is stored before the
		/// event is raised again, so handlers reading CurrentBookingFile see the new file.
		/// </summary>
		private void OnBookingFileDisplayed(object sender, BookingFileDisplayedEventArgs bookingFileDisplayedEventArgs)
		{
			var bookingFileDisplayed = bookingFileDisplayedEventArgs.BookingFile;
			CurrentBookingFile = bookingFileDisplayed;
			OnBookingFileChanged(bookingFileDisplayed);
		}
	}
}
