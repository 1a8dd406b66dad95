/*
 * Fills a paragraph with the error messages of a hotel response: each message becomes a run,
 * followed by a line break and a placeholder, all appended to ErrorSpan in the response's order.
 */
using System.Windows;
using System.Windows.Documents;

using Fenvato.TravelData;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for AvailabilityErrorsScreen.xaml
    /// </summary>
    public partial class AvailabilityErrorsScreen : Fenvato.Smartpoint.SmartParagraph
    {
        public AvailabilityErrorsScreen(HotelResponse response)
        {
            this.InitializeComponent();

            this.Response = response;

            // Runs only after Response is assigned, because it reads Response.ErrorMessages; a
            // null response throws here.
            LoadErrorMessages();
        }

        public HotelResponse Response {get; set;}

        private void LoadErrorMessages()
        {
            Run line;
            foreach(string message in Response.ErrorMessages) {
                line = new Run(message);
                ErrorSpan.Inlines.Add(line);
                ErrorSpan.Inlines.Add(new LineBreak());
                ErrorSpan.Inlines.Add(new SmartPlaceHolder());
            }

        }
    }
}
