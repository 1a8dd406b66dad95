/*
 * Declares the operations a framework logic service must provide to the Smartpanel: sending an air
 * search built from legs, passengers and a template, showing save settings for a view model and
 * template manager, and matching search legs against a booking file's segments and template
 * segments.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpanel.Interfaces.Models.Passenger;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Services
{
    internal interface IFrameworkLogic
    {
        void SendRequest(IList<IAirLegModel> airSearchParameters, IList<IPassengerModel> passengers, ITemplateModel currentTemplate, bool processAsOneWay);

        string ShowSaveSettings(SmartpanelControlViewModel viewModel, ITemplateManager templateManager);

        /// <summary>
        /// Returns integers computed from the search legs, the current booking file and the
        /// template segments, leaving the meaning of the values to the implementation.
        /// </summary>
        IEnumerable<int> SegmentsInBF(
            List<IAirLegModel> segmentsSearch, BookingFile currentBookingFile,
            ObservableCollection<IAirLegModel> templateSegments);
    }
}
