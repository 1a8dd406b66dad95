/*
 * Caches booking data, two host token lists and a fare-quote flag per terminal connection and work
 * area, and serves every read and write through the entry marked active. MakeBookingActive runs on
 * connection or work-area change events. It refreshes the current pair, clears the active flag and
 * reactivates the entry matching the new pair, if one exists. When no entry is active, the Add,
 * Set and empty-result Get methods create a new, active entry for the current pair.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.Session;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;


namespace Fenvato.Smartpoint.Helpers.PNR
{
    /// <summary>
    /// Cache entry for one connection and work area. A new entry starts active, and its data fields
    /// stay null until they are set through the helper.
    /// </summary>
    internal class AchBooking
    {
        internal AchBooking(Fenvato.Smartpoint.Common.Connection currentConnection, string currentWorkArea)
        {
            IsActive = true;
            Connection = currentConnection;
            WorkArea = currentWorkArea;
        }

        /// <summary>
        /// The helper reads and writes only the first active entry it finds. Entries are created
        /// only when none is active, and activation clears the active one first, so at most one
        /// entry is active.
        /// </summary>
        internal bool IsActive { get; set; }
        internal Fenvato.Smartpoint.Common.Connection Connection { get; set; }
        internal string WorkArea { get; set; }
        internal RetrievedReservationResponses RetrievedReservations { get; set; }
        internal BookingFile BookingData { get; set; }
        public List<Fenvato.TravelData.Domain.Common.HostToken> AdaptorHostTokens { get; set; }
        public List<Fenvato.TravelData.Domain.Common.HostToken> HostTokens { get; set; }
        internal bool AchFareQuoteIssued { get; set; }
    }

    
    internal sealed class AchBookingHelper
    {
        private Fenvato.Smartpoint.Common.Connection currentConnection;
        private string currentWorkArea;
        /// <summary>
        /// Entries are matched to the current pair by comparing Connection with == and WorkArea by
        /// string equality. Only RemoveCachedBookingData ever removes one.
        /// </summary>
        private readonly Collection<AchBooking> achBookings;

        /// <summary>
        /// An exception at any step is caught, so the steps after it, including the event
        /// subscriptions, are skipped.
        /// </summary>
        private AchBookingHelper()
        {
            try
            {
                achBookings = new Collection<AchBooking>();

                currentConnection = UIHelper.Instance.CurrentTEControl.Connection;
                currentWorkArea = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea;

                UIHelper.Instance.OnTerminalConnectionChanged +=
                    Instance_OnTerminalConnectionChanged;
                CoreHelper.Instance.OnWorkareaChanged += Instance_OnWorkareaChanged;
            }
            catch (Exception)            
            {

            }
        }

        private static readonly AchBookingHelper Helper = new AchBookingHelper();

        internal static AchBookingHelper Instance
        {
            get
            {
                return Helper;
            }
        }

        private void Instance_OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            MakeBookingActive();
        }

        private void Instance_OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            MakeBookingActive();
        }

        private AchBooking GetBookingForConnectionAndWorkArea()
        {                  
            return achBookings.Where(achBooking => (achBooking.Connection == currentConnection) && (achBooking.WorkArea == currentWorkArea)).FirstOrDefault();
        }

        private AchBooking GetActiveAchBooking()
        {
            return achBookings.Where(achBooking => achBooking.IsActive).FirstOrDefault();
        }
        
        /// <summary>
        /// Example: the entry for work area A is active and the user switches to B. The A entry is
        /// deactivated, and with no B entry nothing is active until a later Add or Set creates one
        /// for B. Switching back to A reactivates the A entry with its data unchanged.
        /// </summary>
        internal void MakeBookingActive()
        {
            currentConnection = UIHelper.Instance.CurrentTEControl.Connection;
            currentWorkArea = UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentWorkArea;
            
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {
                activeAchBooking.IsActive = false;
            }
            
            AchBooking booking = GetBookingForConnectionAndWorkArea();
            if (booking != null)
            {
                booking.IsActive = true;
            }            
        }

        /// <summary>
        /// Uses the pair captured at construction or by the last MakeBookingActive, not the
        /// terminal's state at call time.
        /// </summary>
        private AchBooking CreateAchBooking()
        {
            return new AchBooking(currentConnection, currentWorkArea);
        }

        /// <summary>
        /// Replaces the active entry's booking data, or adds a new active entry holding it, and
        /// returns the argument. The two token methods below follow the same pattern.
        /// </summary>
        internal BookingFile AddBookingDataToCache(BookingFile cachedBookingFile)
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {                
                activeAchBooking.BookingData = cachedBookingFile;               
            }
            else
            { 
                AchBooking newAchBooking = CreateAchBooking();
                newAchBooking.BookingData = cachedBookingFile;
                achBookings.Add(newAchBooking);
            }
            return cachedBookingFile;
        }

        internal List<Fenvato.TravelData.Domain.Common.HostToken> AddHostTokensToCache(List<Fenvato.TravelData.Domain.Common.HostToken> hostTokens)
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {
                activeAchBooking.HostTokens = hostTokens;
            }
            else
            {
                AchBooking newAchBooking = CreateAchBooking();
                newAchBooking.HostTokens = hostTokens;
                achBookings.Add(newAchBooking);
            }
            return hostTokens;
        }

        internal List<Fenvato.TravelData.Domain.Common.HostToken> AddAdaptorHostTokensToCache(List<Fenvato.TravelData.Domain.Common.HostToken> hostTokens)
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {
                activeAchBooking.AdaptorHostTokens = hostTokens;
            }
            else
            {
                AchBooking newAchBooking = CreateAchBooking();
                newAchBooking.AdaptorHostTokens = hostTokens;
                achBookings.Add(newAchBooking);
            }
            return hostTokens;
        }

        /// <summary>
        /// Reading has a side effect. With no active entry or null data, an empty BookingFile is
        /// stored through AddBookingDataToCache and returned, so later calls get that same
        /// instance. The token getters do the same with empty lists.
        /// </summary>
        internal BookingFile GetCachedBookingData()
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            return ( (activeAchBooking != null) && (activeAchBooking.BookingData != null) )? activeAchBooking.BookingData : AddBookingDataToCache(new BookingFile());
        }

        internal List<Fenvato.TravelData.Domain.Common.HostToken> GetCachedHostTokens()
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            return ((activeAchBooking != null) && (activeAchBooking.HostTokens != null)) ? activeAchBooking.HostTokens : AddHostTokensToCache(new List<Fenvato.TravelData.Domain.Common.HostToken>());
        }

        internal List<Fenvato.TravelData.Domain.Common.HostToken> GetCachedAdaptorHostTokens()
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            return ((activeAchBooking != null) && (activeAchBooking.AdaptorHostTokens != null)) ? activeAchBooking.AdaptorHostTokens : AddAdaptorHostTokensToCache(new List<Fenvato.TravelData.Domain.Common.HostToken>());
        }

        /// <summary>
        /// Drops the whole active entry, including its tokens and fare-quote flag. The next Add,
        /// Set or Get then creates a fresh entry for the current pair.
        /// </summary>
        internal void RemoveCachedBookingData()
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {
                bool removed = achBookings.Remove(activeAchBooking);
            }             
        }

        /// <summary>
        /// Returns false when no entry is active, without creating one, unlike
        /// SetAchFareQuoteIssued.
        /// </summary>
        internal bool HasAchFareQuoteBeenPerformed()
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            return ( (activeAchBooking != null) && activeAchBooking.AchFareQuoteIssued );
        }

        internal void SetAchFareQuoteIssued(bool value)
        {
            AchBooking activeAchBooking = GetActiveAchBooking();
            if (activeAchBooking != null)
            {
                activeAchBooking.AchFareQuoteIssued = value;
            }
            else
            {                
                AchBooking newAchBooking = CreateAchBooking();
                newAchBooking.AchFareQuoteIssued = value;
                achBookings.Add(newAchBooking);
            }
        }
    }
}
