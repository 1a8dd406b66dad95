using System.Collections.ObjectModel;
using Fenvato.UnusedTicketGateway.Models;
using Fenvato.UnusedTicketGateway.ViewModels;
using Fenvato.UnusedTicketProvider.VALSANEX;

namespace Fenvato.UnusedTicketProvider.Custom.Models
{
    /// <summary>
    /// ViewModel of VALSANEX UTT, inherits UnusedTicketGateway.ViewModels.UttTableViewModel
    /// </summary>
    public class ValsanexUttTableViewModel : UttTableViewModel
    {
        /// <summary>
        /// ViewModel of VALSANEX UTT, inherits UnusedTicketGateway.ViewModels.UttTableViewModel
        /// </summary>
        /// <param name="strHeader"></param>
        /// <param name="uttCollection"></param>
        /// <param name="extension"></param>
        /// <param name="isRecordLocatorVisible"></param>
        /// <param name="isTicketNumberEnabled"></param>
        /// <param name="ticketNumberClickAction"></param>
        public ValsanexUttTableViewModel(string strHeader,
            ObservableCollection<BaseUnusedTicketModel> uttCollection,
            UnusedTicketExtension extension,
            bool isRecordLocatorVisible = true,
            bool isTicketNumberEnabled = true,
            System.Action<object> ticketNumberClickAction = null) : base(strHeader,
            uttCollection,
            isRecordLocatorVisible,
            isTicketNumberEnabled,
            ticketNumberClickAction)
        {
            // The base constructor takes no extension, so it is attached after base setup. A null
            // extension is stored as given.
            Extension = extension;
        }

        /// <summary>
        /// ViewModel of VALSANEX UTT, inherits UnusedTicketGateway.ViewModels.UttTableViewModel
        /// </summary>
        public ValsanexUttTableViewModel()
        {
            // Unlike the other constructor's default, ticket numbers start disabled here. Request
            // and Extension stay null until they are set.
            isTicketNumberEnabled = false;
            isRecordLocatorVisible = true;
            header = string.Empty;
            hasUnusedTickets = false;
            // Both collections start empty rather than null, so readers need no null check before
            // any data is loaded.
            unusedTicketCollection = new ObservableCollection<BaseUnusedTicketModel>();
            originalUnusedTicketCollection = new ObservableCollection<BaseUnusedTicketModel>();
            // Local time, not UTC.
            CreationTime = System.DateTime.Now;
        }

        /// <summary>
        /// VALSANEX request model
        /// </summary>
        public VALSANEXRequestModel Request { get; set; }

        /// <summary>
        /// GSA Request extension
        /// </summary>
        public UnusedTicketExtension Extension { get; set; }
    }
}
