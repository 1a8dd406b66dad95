/*
 * Declares template storage: templates held in a collection keyed by string, saving under a file
 * name, loading by name, and deleting with a confirmation message that reports success as a bool.
 * It also derives a template for the current booking file.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Core.Interfaces
{
    /// <summary>
    /// Handles the saving, deleting and loading of templates.
    /// </summary>
    public interface ITemplateManager
    {
        ObservableCollection<KeyValuePair<string, ITemplateModel>> Templates { get; }

        ITemplateModel CurrentBookingFileTemplate { get; }

        void SaveTemplate(ITemplateModel saveTemplateModel, string fileName);

        ITemplateModel LoadTemplate(string templateName);

        bool DeleteTemplate(ITemplateModel templateName, string ConfirmationMSG);

        ITemplateModel GetCurrentBookingFileTemplate(ITemplateModel selectedTemplate, BookingFile currentBookingFile);
    }
}
