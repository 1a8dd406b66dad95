/*
 * Builds a screen of filed fare quotes for the current booking file, adding one FiledFareSection
 * per shown quote to FiledFaresSpan. With a search, the screen reads the booking file through the
 * current connection's factory and asks for only the search's fare numbers when any are set. A
 * quote is shown only if it has fares and, when the search names passengers, at least one fare
 * lists one of them. ProcessFiledFareDetailedView narrows the same search object to one fare
 * number, fetches again and replaces the shown sections with full detail.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Fenvato.CrypticConverter.Search;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using System.Collections.ObjectModel;
using System.Collections.ObjectModel;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData.Factory;


namespace Fenvato.Smartpoint.Plugins.FiledFareDisplay
{
    /// <summary>
    /// Displays the filed fares of the current booking file.
    /// </summary>
    public partial class FiledFareScreen : SmartParagraph
    {

        #region "Constructors"

        /// <summary>
        /// Creates and adds the Filed Fare display for the filed fare Request/Response search.
        /// </summary>
        /// <param name="plugin">HostPlugin</param>
        /// <param name="search">FiledFareSearch</param>
        public FiledFareScreen(HostPlugin plugin, FiledFareSearch search)
        {
            this.InitializeComponent();

            // SearchCriteria has to be set before ProcessFiledFareDisplay runs, because
            // GetFiledFares reads its fare numbers and LoadFiledFares reads its passengers and
            // ReturnIndexOnly flag.
            this.SearchCriteria = search;
            
            this.ProcessFiledFareDisplay();
        }

        /// <summary>
        /// Creates and adds the Filed Fare display for the given filed fares.
        /// </summary>
        /// <param name="plugin">HostPlugin</param>
        /// <param name="filedFares">Filed fares to display</param>
        public FiledFareScreen(HostPlugin plugin, ReadOnlyCollection<AirFiledFareQuote> filedFares)
        {
            this.InitializeComponent();

            // SearchCriteria stays null here, so every quote that has fares is shown in index-only
            // form and its section gets an empty passenger list.
            this.LoadFiledFares(filedFares, true);
        }
        #endregion "Constructors"

        #region Properties

        /// <summary>
        /// The search object is kept by reference, so ProcessFiledFareDetailedView rewrites the
        /// FareNumbers list of the object the caller passed in.
        /// </summary>
        public FiledFareSearch SearchCriteria { get; private set; }

        #endregion
        #region Public methods

        public void ProcessFiledFareDetailedView(AirFiledFareQuote existingFiledFare)
        {
            // Leaving exactly one number makes GetFiledFares ask for that quote alone; picking
            // quote 2 leaves FareNumbers holding just 2.
            this.SearchCriteria.FareNumbers.Clear();
            this.SearchCriteria.FareNumbers.Add(existingFiledFare.Number);

            // The five desktop exception types are logged and rethrown for the caller to handle,
            // while any other exception only shows its message in a dialog.
            try
            {
                ReadOnlyCollection<AirFiledFareQuote> filedFares = this.GetFiledFares();
                // The clear runs only after retrieval has succeeded, so a failed retrieval leaves
                // the sections already on screen.
                this.FiledFaresSpan.Inlines.Clear();
                // Passing false renders the full detail instead of the index form.
                this.LoadFiledFares(filedFares, false);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in ProcessFiledFareDetailedView event handler");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing ProcessFiledFareDetailedView method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing ProcessFiledFareDetailedView method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }

        }

        #endregion

        #region Private methods

        private void ProcessFiledFareDisplay()
        {
            ReadOnlyCollection<AirFiledFareQuote> filedFares = this.GetFiledFares();

            // The search's ReturnIndexOnly flag decides whether each section is built in
            // index-only form.
            this.LoadFiledFares(filedFares, this.SearchCriteria.ReturnIndexOnly);
        }

        private void LoadFiledFares(ReadOnlyCollection<AirFiledFareQuote> filedFares, Boolean isIndexOnly)
        {
            foreach (AirFiledFareQuote filedFare in filedFares)
            {
                if (filedFare.Fares.Count == 0)
                    continue;

                // A quote passes when there is no search, when the search names no passengers, or
                // when one of its fares lists a selected passenger.
                if (this.SearchCriteria == null || this.SearchCriteria.Passengers.Count == 0 || this.CheckFiledFareIncludesSelectedPax(filedFare))
                {
                    Collection<Int32> selectedPaxNumbers = new Collection<Int32>();
                    if (this.SearchCriteria != null)
                    {
                        // The selected passenger numbers are the keys of the search's Passengers
                        // dictionary, so a missing search passes on an empty list.
                        this.SearchCriteria.Passengers.Keys.ToList().ForEach(e => selectedPaxNumbers.Add(e));
                    }

                    FiledFareSection filedFareDisplay = new FiledFareSection(filedFare, selectedPaxNumbers, isIndexOnly);
                    this.FiledFaresSpan.Inlines.Add(filedFareDisplay);

                }

            }
        }

        private ReadOnlyCollection<AirFiledFareQuote> GetFiledFares()
        {

            // The cast throws InvalidCastException unless the current connection's factory is a
            // ElsavanFactory.
            ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

               BookingFile file = null;

            // When fare numbers are set, only those quotes are requested. Otherwise the whole
            // current booking file is retrieved.
            if (SearchCriteria.FareNumbers.Count > 0)
            {
                file = factory.RetrieveCurrentBookingFile(this.SearchCriteria.FareNumbers);
            }
            else
            {
                file = factory.RetrieveCurrentBookingFile();
            }

            return file.FiledFares;

        }

        /// <summary>
        /// Returns true at the first fare that lists any selected passenger number, and the two
        /// breaks end both loops. With selected numbers 1 and 3 and a fare listing passengers 2 and
        /// 3, the match on 3 returns true.
        /// </summary>
        private Boolean CheckFiledFareIncludesSelectedPax(AirFiledFareQuote filedFare)
        {
            Boolean containsSelectedPax = false;
            foreach (AirFiledFare fare in filedFare.Fares )
            {
                foreach (int paxNumber in this.SearchCriteria.Passengers.Keys)
                {
                    Person person = fare.Passengers.FirstOrDefault(e => e.PassengerNumber == paxNumber);
                    if (person != null)
                    {
                        containsSelectedPax = true;
                        break;
                    }
                }
                
                if (containsSelectedPax)
                    break;
            }

            return containsSelectedPax;
        }

        #endregion Private methods

    }
}
