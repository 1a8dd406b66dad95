/*
 * Supplies the unused-ticket tabs for provider code VALSANEX on an Elsavan-family terminal
 * connection. RetrieveUnusedTickets reads the current booking file, pulls a traveller number and a
 * corporate number out of its invoice remarks through ReadCorporateIdentifier, and builds two
 * request models that GetUtt sends through VALSANEXHelper. GetUtt returns a table holding the
 * first page at once and keeps fetching further pages on a thread-pool thread, handing each batch
 * to the UI dispatcher; later pages also load on demand as the user pages near the end. Each
 * request object is shared by these loaders and locked while its PageNumber advances, and
 * OnUttsRetreivalIsCompleted fires once the batch loops of both requests have ended.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Utility;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.UnusedTicketGateway.Interfaces;
using Fenvato.UnusedTicketGateway.Models;
using Fenvato.UnusedTicketGateway.ViewModels;
using Fenvato.UnusedTicketProvider.Custom.Helpers;
using Fenvato.UnusedTicketProvider.Custom.Models;
using GatewayProperties = Fenvato.UnusedTicketGateway.Properties;
using CustomProperties = Fenvato.UnusedTicketProvider.Custom.Properties;

namespace Fenvato.UnusedTicketProvider.VALSANEX
{
    /// <summary>
    /// Exported through MEF as an IUnusedTicketProvider, with ProviderCode metadata "VALSANEX" that
    /// an importer can use to choose this provider among other exports.
    /// </summary>
    [Export(typeof (IUnusedTicketProvider))]
    [ExportMetadata("ProviderCode", "VALSANEX")]
    public class UnusedTicketExtension : IUnusedTicketProvider
    {
        #region Constants

        /// <summary>
        /// Marks where the number sits inside a remark template. ReadCorporateIdentifier finds it
        /// in an upper-cased template, so it must stay upper case.
        /// </summary>
        private const string CorporateIdentifierPlaceHolder = "[CORPORATE IDENTIFIER]";
        private const string T_U25 = "T-U25-";
        private const string FT_U25 = "FT-U25-";
        /// <summary>
        /// The four asterisks count as characters when a template with no placeholder is matched.
        /// ReadCorporateIdentifier skips the template's full length, asterisks included.
        /// </summary>
        private const string T_CA_WITH_PLACEHOLDER = "T-CA-****";
        private const string FT_AC_WITH_PLACEHOLDER = "FT-AC-****";
        private const string DOUBLEZERO = "00";
        private const string ONE = "1";
        private const string StarSymbol = "*";
        private const string Comma = ",";
        private const string T = "T";
        private const string FT = "FT";
        private const string CA = "CA";
        private const string AC = "AC";
        private const string T_CA = "T-CA-";
        private const string FT_AC = "FT-AC-";
        private const string BookingFile = "BookingFile";
        /// <summary>
        /// Plugin command name and result key that GetBookingFileFromPNRViewer uses to ask the PNR
        /// viewer for a refreshed booking file.
        /// </summary>
        private const string REFRESHBOOKINGFILE = "REFRESHBOOKINGFILE";
        private const string SelectedPagePropertyName = "SelectedPage";

        #endregion //Constants

        /// <summary>
        /// Holds the FlagType values whose GetUtt batch loops have ended. IsLastGetUtt reads it and
        /// empties it once both a null entry and a "T" entry are present.
        /// </summary>
        private readonly List<object> GttTypesAlreadyExecuted = new List<object>();
        /// <summary>
        /// Raised from a thread-pool thread, so handlers do not run on the UI thread.
        /// </summary>
        public event EventHandler OnUttsRetreivalIsCompleted;


        public UttTabsViewModel RetrieveUnusedTickets()
        {
            // Only a Elsavan-family connection is served; any other yields the two empty tabs. The
            // Gds value then picks which remark format to read.
            var gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds;
            // The Gds value is read before this check but used only past it.
            if (UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory is ElsavanFactory == false)
            {
                return EmptyValsanexUttTabsViewModel();
            }

            var currentBookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            if (currentBookingFile == null || currentBookingFile.IsEmpty)
            {
                return EmptyValsanexUttTabsViewModel();
            }

            // Both numbers default to empty. Without a traveller number no request is sent, while
            // an empty corporate number only leaves OBTID empty.
            string corporateIdentifierTraveller = string.Empty;
            string corporateIdentifierCorporate = string.Empty;
            // Elsavan remarks use the "FT-" prefixes and Apollo remarks the "T-" prefixes. Both
            // read the traveller number from the account remark and the corporate number from the
            // U25 remark.
            if (gds == Gds.Elsavan)
            {
                corporateIdentifierTraveller = GetNumberFromElsavanInvoiceRemarks(FT_AC_WITH_PLACEHOLDER, currentBookingFile);
                corporateIdentifierCorporate = GetNumberFromElsavanInvoiceRemarks(FT_U25, currentBookingFile);
            }
            else
            {
                corporateIdentifierTraveller = GetNumberFromApolloInvoiceRemarks(T_CA_WITH_PLACEHOLDER, currentBookingFile);
                corporateIdentifierCorporate = GetNumberFromApolloInvoiceRemarks(T_U25, currentBookingFile);
            }

            // In practice the traveller number alone decides this branch, because a null booking
            // file has already returned above.
            if (currentBookingFile != null && !string.IsNullOrEmpty(corporateIdentifierTraveller))
            {
                var utlTablesViews = new List<ValsanexUttTableViewModel>();

                // The request without FlagType gets the corporate-account tab label in GetUtt. It
                // carries the traveller number as CustomerID and an empty OBTID.
                var requestModel = new VALSANEXRequestModel()
                {
                    AgentID = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier,
                    TravelerName = string.Empty,
                    PNRLocator = currentBookingFile.RecordLocator ?? string.Empty,
                    CustomerID = corporateIdentifierTraveller,
                    CD = "UT",
                    SP = "POS_SelectTicketsSabrePage_dev",
                    OBTID = string.Empty,
                    Carrier1 = DOUBLEZERO,
                    Carrier2 = DOUBLEZERO,
                    Carrier3 = DOUBLEZERO,
                    LineOfBusiness = string.Empty,
                    FinishScript = string.Empty,
                    Amount = "999999",
                    PageNumber = ONE
                };


                // The request with FlagType "T" gets the traveller tab label and adds the
                // corporate number as OBTID. GetUtt resets TravelerName to empty before sending,
                // so the passenger name set here does not reach the call.
                var requestModelCorporate = new VALSANEXRequestModel()
                {
                    AgentID = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentSession.ActiveArea.SignOnIdentifier,
                    TravelerName = currentBookingFile.Passengers.Count > 0 ? currentBookingFile.Passengers[0].LastName + Comma + currentBookingFile.Passengers[0].FirstName : string.Empty,
                    PNRLocator = currentBookingFile.RecordLocator ?? string.Empty,
                    CustomerID = corporateIdentifierTraveller,
                    CD = "UT",
                    SP = "POS_SelectTicketsSabrePage_dev",
                    OBTID = corporateIdentifierCorporate,
                    Carrier1 = DOUBLEZERO,
                    Carrier2 = DOUBLEZERO,
                    Carrier3 = DOUBLEZERO,
                    LineOfBusiness = string.Empty,
                    FinishScript = string.Empty,
                    Amount = "999999",
                    PageNumber = ONE,
                    FlagType = "T"
                };

                // Each GetUtt call blocks for the first page and returns while further pages keep
                // loading in the background. The two requests are therefore fetched one after the
                // other.
                var utlTable = GetUtt(requestModel);

                utlTablesViews.Add(utlTable);

                var utlTableCorporate = GetUtt(requestModelCorporate);

                utlTablesViews.Add(utlTableCorporate);

                // Both collections are built from the same list, so they hold the same two table
                // instances.
                var uttTabsViewModel = new VALSANEXUttTabsViewModel()
                {
                    UttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>(utlTablesViews),
                    OriginalUttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>(utlTablesViews)
                };

                // Tab 1, the "T" table, is chosen unless only the first table has tickets. For
                // example, with 3 tickets in the first table and 0 in the second, the index is 0.
                // Only the first page has arrived at this point.
                int index = 1;
                if (utlTable.UnusedTicketCollection.Any() && !utlTableCorporate.UnusedTicketCollection.Any())
                {
                    index = 0;
                }

                uttTabsViewModel.UttSelectedTabItem = index;
                return uttTabsViewModel;
            }

            return EmptyValsanexUttTabsViewModel();
        }


        private void TicketsOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs, VALSANEXRequestModel request, bool isTraveler)
        {
            // Fetches the next page on demand when the user pages near the end of a table that is
            // not yet complete.
            if (propertyChangedEventArgs.PropertyName.Equals(SelectedPagePropertyName))
            {
                var uttTable = (UttTableViewModel)sender;
                if (!uttTable.IsRetreivalCompleted)
                {
                    // This is the last zero-based page index. With 25 tickets and a PageSize of
                    // 10, Math.Ceiling(2.5) is 3, so maxPage is 2. Selecting page 1 or 2 then
                    // triggers a fetch.
                    double maxPage = Math.Ceiling((double)uttTable.UnusedTicketCollection.Count / GatewayProperties.Settings.Default.PageSize) - 1;
                    if (uttTable.SelectedPage >= maxPage - 1)
                    {
                        ThreadPool.QueueUserWorkItem(state =>
                        {
                            // Locks on the same request object as the GetUtt batch loop, so the
                            // two never raise PageNumber at once or skip or repeat a page.
                            lock (request)
                            {
                                request.PageNumber = (int.Parse(request.PageNumber) + 1).ToString();
                                var newTickets = VALSANEXHelper.GetUtt(request);
                                // Treats 10 as a full page. A shorter page means the server has
                                // nothing more, so paging stops for this table.
                                if (newTickets.Count < 10)
                                {
                                    uttTable.IsRetreivalCompleted = true;
                                }
                                // The collections are bound to the UI, so tickets are added on the
                                // dispatcher at ContextIdle priority rather than on the worker
                                // thread.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    newTickets.ForEach(uttTable.UnusedTicketCollection.Add);
                                    newTickets.ForEach(uttTable.OriginalUnusedTicketCollection.Add);
                                }), DispatcherPriority.ContextIdle);
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns empty when either line is null or empty. MarkingLine is the template and BARLine
        /// the actual remark text.
        /// </summary>
        public static string ReadCorporateIdentifier(string MarkingLine, string BARLine)
        {
            string CI = string.Empty;
            if (!string.IsNullOrEmpty(MarkingLine) && !string.IsNullOrEmpty(BARLine))
            {
                if (!MarkingLine.ToUpper().Contains(CorporateIdentifierPlaceHolder))
                {
                    // CI comes at the end, get the number
                    if (BARLine.Length > MarkingLine.Length)
                    {
                        // For template "U25-" and remark "U25-778", the first 4 characters are
                        // skipped and the result is "778". A remark no longer than the template
                        // gives empty.
                        CI = BARLine.Substring(MarkingLine.Length);
                    }
                }
                else
                {
                    // Positions come from the upper-cased template but are applied to BARLine, so
                    // the literal text before the placeholder must have the same length in both.
                    int iPosPlaceHolderStart = MarkingLine.ToUpper().IndexOf(CorporateIdentifierPlaceHolder, StringComparison.Ordinal);
                    var iPosPlaceHolderEnd = MarkingLine.ToUpper().IndexOf(StarSymbol, iPosPlaceHolderStart + CorporateIdentifierPlaceHolder.Length, StringComparison.Ordinal);
                    if (iPosPlaceHolderEnd < 0)
                    {
                        // With no closing asterisk, everything from the placeholder position to
                        // the end of BARLine is the number.
                        CI = BARLine.Substring(iPosPlaceHolderStart);
                    }
                    else
                    {
                        // The count of template characters from the closing asterisk to the end,
                        // which are cut from the end of BARLine. For template "X[CORPORATE
                        // IDENTIFIER]*Y" and remark "X12345*Y", the start is 1, the tail is 2, and
                        // the length is 8-1-2=5, giving "12345".
                        var iLenght = MarkingLine.Length - iPosPlaceHolderEnd;
                        if (BARLine.Length - iPosPlaceHolderStart - iLenght > 0)
                        {
                            CI = BARLine.Substring(iPosPlaceHolderStart, BARLine.Length - iPosPlaceHolderStart - iLenght);
                        }
                    }
                }
            }

            return CI;
        }

        public PassengerTypeEnum GetPassengerType()
        {
            // This provider does not sort tickets by passenger type, so it always reports NONE.
            return PassengerTypeEnum.NONE;
        }

        private void NotifyUttsRetreivalIsCompleted()
        {
            // Copies the delegate first, so a handler removed on another thread between the check
            // and the call cannot leave a null to invoke.
            var handler = OnUttsRetreivalIsCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returned whenever nothing can be looked up. It holds two empty tables labelled
        /// "Traveller" and "Corporate", so the view always gets two tabs.
        /// </summary>
        private VALSANEXUttTabsViewModel EmptyValsanexUttTabsViewModel()
        {
            var utlTable = new ValsanexUttTableViewModel("Traveller", new ObservableCollection<BaseUnusedTicketModel>(), null, true);
            var utlTableCorporate = new ValsanexUttTableViewModel("Corporate", new ObservableCollection<BaseUnusedTicketModel>(), null, true);
            var uttTablesViewModel = new List<ValsanexUttTableViewModel>();
            uttTablesViewModel.Add(utlTable);
            uttTablesViewModel.Add(utlTableCorporate);
            return new VALSANEXUttTabsViewModel()
            {
                UttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>(uttTablesViewModel),
                OriginalUttResultsCollection = new ObservableCollection<ValsanexUttTableViewModel>(uttTablesViewModel)
            };
        }

        /// <summary>
        /// Works like GetUtt but always uses the traveller label and passes true as the traveller
        /// flag to the paging handler. It never reports completion through IsLastGetUtt.
        /// </summary>
        private UttTableViewModel GetTravellerUtt(VALSANEXRequestModel travellerRequest)
        {
            if (null == travellerRequest)
            {
                // A null request yields an empty default table with no background loading and no
                // paging handler.
                return new UttTableViewModel();
            }

            var unuseddTickets = VALSANEXHelper.GetUtt(travellerRequest);
            var newTickets = unuseddTickets;
            var traveller = new ValsanexUttTableViewModel(GatewayProperties.Resources.Tabs_Traveller, unuseddTickets, this, false, true, TicketNumberCommand);
            traveller.Request = travellerRequest;

            ThreadPool.QueueUserWorkItem(state =>
            {
                // Same batch loop as GetUtt: extra pages load while the previous page was full, up
                // to PagesPerBatch-1 of them.
                for (var i = 0; (i < CustomProperties.Settings.Default.PagesPerBatch - 1 && newTickets.Count == 10); i++)
                {
                    lock (travellerRequest)
                    {
                        travellerRequest.PageNumber = (int.Parse(travellerRequest.PageNumber) + 1).ToString();
                        newTickets = VALSANEXHelper.GetUtt(travellerRequest);
                        var tickets = newTickets;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            tickets.ForEach(traveller.OriginalUnusedTicketCollection.Add);
                            tickets.ForEach(traveller.UnusedTicketCollection.Add);
                        }), DispatcherPriority.ContextIdle);
                    }
                    if (newTickets.Count < 10)
                    {
                        traveller.IsRetreivalCompleted = true;
                        break;
                    }
                }
            });
            traveller.PropertyChanged += (sender, args) => TicketsOnPropertyChanged(sender, args, travellerRequest, true);
            return traveller;
        }

        /// <summary>
        /// With tableViewModel given, the first page is appended to that table rather than placed
        /// in a new one. In either case the table gets the request and a paging handler.
        /// </summary>
        internal ValsanexUttTableViewModel GetUtt(VALSANEXRequestModel corporateRequest, ValsanexUttTableViewModel tableViewModel = null)
        {
            if (null == corporateRequest)
            {
                return new ValsanexUttTableViewModel();
            }

            // Clears TravelerName on the shared request before every fetch, including the later
            // pages fetched through this object.
            corporateRequest.TravelerName = string.Empty;
            string type = string.Empty;
            // A missing or empty FlagType selects the corporate-account label. Any other value,
            // such as "T", selects the traveller label.
            if (corporateRequest.FlagType == null || string.IsNullOrEmpty(corporateRequest.FlagType.ToString()))
            {
                type = GatewayProperties.Resources.Tabs_CorporateAcount;
            }
            else
            {
                type = GatewayProperties.Resources.Tabs_Traveller;
            }

            var unusedTickets = VALSANEXHelper.GetUtt(corporateRequest);
            var newTickets = unusedTickets;
            if (tableViewModel == null)
            {
                tableViewModel = new ValsanexUttTableViewModel(type, unusedTickets, this, false, true, TicketNumberCommand);
            }
            else
            {
                newTickets.ForEach(tableViewModel.UnusedTicketCollection.Add);
                newTickets.ForEach(tableViewModel.OriginalUnusedTicketCollection.Add);
            }

            tableViewModel.Request = corporateRequest;

            // Runs at most PagesPerBatch-1 extra fetches and stops early after a page of fewer
            // than 10. With PagesPerBatch 3 and full pages, pages 2 and 3 load here and the table
            // stays open for on-demand paging.
            ThreadPool.QueueUserWorkItem(state =>
            {
                for (var i = 0; (i < CustomProperties.Settings.Default.PagesPerBatch - 1 && newTickets.Count == 10); i++)
                {
                    lock (corporateRequest)
                    {
                        corporateRequest.PageNumber = (int.Parse(corporateRequest.PageNumber) + 1).ToString();
                        newTickets = VALSANEXHelper.GetUtt(corporateRequest);
                        // A fresh local for each iteration, since newTickets is reassigned before
                        // the dispatcher runs the queued addition.
                        var tickets = newTickets;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            tickets.ForEach(tableViewModel.OriginalUnusedTicketCollection.Add);
                            tickets.ForEach(tableViewModel.UnusedTicketCollection.Add);
                        }), DispatcherPriority.ContextIdle);
                    }
                    // Only a short page marks completion. A first page under 10 skips the loop, so
                    // this method never sets the flag in that case.
                    if (newTickets.Count < 10)
                    {
                        tableViewModel.IsRetreivalCompleted = true;
                        break;
                    }
                }
                // Checked after every batch loop ends, whether it ran or not, so each request
                // records its FlagType once per call.
                if (this.IsLastGetUtt(corporateRequest.FlagType))
                {
                    this.NotifyUttsRetreivalIsCompleted();
                }
            });
            tableViewModel.PropertyChanged += (sender, args) => TicketsOnPropertyChanged(sender, args, corporateRequest, false);
            return tableViewModel;
        }

        /// <summary>
        /// Returns true only when both a null flag type and "T" have been recorded, then clears the
        /// list for the next retrieval. Calls with null, then "T", return false and then true.
        /// </summary>
        private bool IsLastGetUtt(object flagType)
        {
            if (!this.GttTypesAlreadyExecuted.Contains(flagType))
            {
                this.GttTypesAlreadyExecuted.Add(flagType);
            }

            if (this.GttTypesAlreadyExecuted.Any(x => x == null) && this.GttTypesAlreadyExecuted.Any(x => x != null && x.Equals("T")))
            {
                this.GttTypesAlreadyExecuted.Clear();
                return true;
            }

            return false;
        }

        private static BookingFile GetBookingFile()
        {
            // The PNR viewer plugin is tried first. The terminal connection is used only when that
            // yields nothing.
            var bookingFile = GetBookingFileFromPNRViewer();

            if (bookingFile == null)
            {
                bookingFile = GetBookingFileFromTravelData();
            }

            return bookingFile;
        }

        internal static BookingFile GetBookingFileFromPNRViewer()
        {
            BookingFile bookingFile = null;
            try
            {
                var data = new Dictionary<string, object>();
                var result = CoreHelper.Instance.InvokePluginCommand(REFRESHBOOKINGFILE, data);
                // A missing key, a failing plugin or a result of another type all end as null,
                // since the cast uses "as" and any exception is swallowed.
                bookingFile = result[BookingFile] as BookingFile;
            }
            catch (Exception)
            { }

            return bookingFile;
        }

        internal static BookingFile GetBookingFileFromTravelData()
        {
            BookingFile bookingFile = null;
            try
            {
                var connection = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;
                if (connection != null)
                {
                    var elsavanConnectionv2Version = connection as ElsavanWebServicesFactory;

                    if (elsavanConnectionv2Version != null)
                    {
                        elsavanConnectionv2Version.SendAllRequestsInASession = true;
                    }

                    // Only the Elsavan factory is asked for the booking, so a non-Elsavan
                    // connection leaves the result null. For the web-services variant, all
                    // requests are sent in one session before retrieving.
                    bookingFile = connection.RetrieveCurrentBookingFile();
                }
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException userNotSignedException)
            {
                // Unlike the viewer path, failures here reach the caller. A user who is not signed
                // on is rethrown under its own type.
                bookingFile = null;
                throw userNotSignedException;
            }
            catch (Exception exception)
            {
                bookingFile = null;
                throw exception;
            }

            return bookingFile;
        }

        private static string GetNumberFromApolloInvoiceRemarks(string identifierString,
                                                                BookingFile currentBookingFile)
        {
            string corporateIdentifier = string.Empty;
            string category = T;
            // Drops the leading "T-". For "T-CA-****" the template is "CA-****" and the prefix
            // searched is "CA-". For "T-U25-" both are "U25-".
            string invoiceRemarkType = identifierString.Substring(2);
            string typeWithoutPlaceholders = invoiceRemarkType.ToUpper()
                .Replace(StarSymbol, string.Empty).Replace(CorporateIdentifierPlaceHolder, string.Empty);

            // Only the first matching remark in category "T" is used.
            var invoiceRemarks = currentBookingFile.InvoiceRemarks
                .Where(x => x.Category == category && x.Text.StartsWith(typeWithoutPlaceholders)).ToList();
            if (invoiceRemarks.Any())
            {
                string remarkText = invoiceRemarks[0].Text;
                corporateIdentifier = ReadCorporateIdentifier(invoiceRemarkType, remarkText);
            }

            // For the account template, a remark in category "CA" is also read with template
            // "****", which skips 4 characters. If such a remark exists, its result replaces the
            // one above, even when that result is empty.
            if (identifierString.StartsWith(T_CA))
            {
                category = CA;
                invoiceRemarks = currentBookingFile.InvoiceRemarks.Where(x => x.Category == category).ToList();
                invoiceRemarkType = identifierString.Length > 5 ? identifierString.Substring(5) : identifierString.Substring(4);
                if (invoiceRemarks.Any())
                {
                    string remarkText = invoiceRemarks[0].Text;
                    corporateIdentifier = ReadCorporateIdentifier(invoiceRemarkType, remarkText);
                }
            }

            return corporateIdentifier;
        }

        private static string GetNumberFromElsavanInvoiceRemarks(string identifierString,
                                                                 BookingFile currentBookingFile)
        {
            string corporateIdentifier = string.Empty;
            string category = FT;
            // Drops the leading "FT-", giving template "AC-****" with prefix "AC-", or "U25-",
            // within category "FT" remarks.
            string invoiceRemarkType = identifierString.Substring(3);
            string typeWithoutPlaceholders = invoiceRemarkType.ToUpper()
                .Replace(StarSymbol, string.Empty).Replace(CorporateIdentifierPlaceHolder, string.Empty);

            var invoiceRemarks = currentBookingFile.InvoiceRemarks
                .Where(x => x.Category == category && x.Text.StartsWith(typeWithoutPlaceholders)).ToList();
            if (invoiceRemarks.Any())
            {
                string remarkText = invoiceRemarks[0].Text;
                corporateIdentifier = ReadCorporateIdentifier(invoiceRemarkType, remarkText);
            }

            // For the account template, the first remark in category "AC" overrides the result
            // above, read with template "****". The remark "****1234" yields "1234".
            if (identifierString.StartsWith(FT_AC))
            {
                category = AC;
                invoiceRemarks = currentBookingFile.InvoiceRemarks.Where(x => x.Category == category).ToList();
                invoiceRemarkType = identifierString.Length > 6 ? identifierString.Substring(6) : identifierString.Substring(5);
                if (invoiceRemarks.Any())
                {
                    string remarkText = invoiceRemarks[0].Text;
                    corporateIdentifier = ReadCorporateIdentifier(invoiceRemarkType, remarkText);
                }
            }

            return corporateIdentifier;
        }

        /// <summary>
        /// Bound as the tables' ticket command. It sends a host command with the chosen ticket
        /// number to the current terminal and ignores other values and tickets without a number.
        /// </summary>
        private void TicketNumberCommand(object value)
        {
            var ticket = value as BaseUnusedTicketModel;
            if (ticket != null)
            {
                if (ticket.TicketNumber != null)
                {
                    string command = string.Format("*TE/{0}", ticket.TicketNumber);
                    CoreHelper.Instance.SendHostCommand(command, UIHelper.Instance.CurrentTEControl);
                }
            }
        }
    }
}
