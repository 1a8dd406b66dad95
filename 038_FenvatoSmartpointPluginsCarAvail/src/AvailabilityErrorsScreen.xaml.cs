/*
 * Displays the error messages from a car availability response inside a paragraph, one per line,
 * with an optional back link to the previous terminal screen. The constructor fills the error span
 * and removes the link when no parent screen is given. Clicking the link passes the stored parent
 * screen to the app's UI helper.
 */
using System.Collections.Generic;
using Fenvato.TravelData;
using System.Resources;
using Fenvato.Smartpoint;
using System.Windows.Documents;
using System.Windows.Controls;
using Fenvato.DesktopHelper;
using Fenvato.Smartpoint.Common;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    /// <summary>
    /// Class for AvailabilityErrorsScreen.xaml
    /// </summary>
    public partial class AvailabilityErrorsScreen : SmartParagraph
    {
        public AvailabilityErrorsScreen(CarAvailabilityResponse response)
            : this(response, null)
        {
        }

        public AvailabilityErrorsScreen(CarAvailabilityResponse response, PositionedFlowDocument parentScreen)
        {
            InitializeComponent();
            this.Response = response;
            this.ParentScreen = parentScreen;
            // Runs after InitializeComponent so ErrorSpan exists, and after Response is assigned,
            // since the loop reads its messages.
            LoadErrorMessages();
            if (ParentScreen == null)
            {
                // Without a parent there is nothing to return to, so the link is taken out of the
                // paragraph.
                this.Inlines.Remove(BackLink);
            }
        }

        public CarAvailabilityResponse Response
        {
            get;
            set;
        }

        public PositionedFlowDocument ParentScreen { get; set; }

        private void LoadErrorMessages()
        {
            Run run;
            foreach (string ErrorMessage in Response.ErrorMessages)
            {
                run = new Run(ErrorMessage);
                ErrorSpan.Inlines.Add(run);
                // A line break follows every message, including the last one.
                ErrorSpan.Inlines.Add(new LineBreak());
            }

        }
        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The link is only shown when ParentScreen was supplied, since the constructor removes
            // it otherwise.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, ParentScreen, true);
        }
        
    }
}
