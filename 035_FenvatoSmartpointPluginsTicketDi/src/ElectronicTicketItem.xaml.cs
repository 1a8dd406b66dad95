/*
 * Shows one entry of an electronic ticket list as a clickable span. A click fetches that ticket's
 * display and puts it in place of the surrounding list. The command text it shows is sent back
 * through the host's "GetTicketCommand" plugin command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Plugins.TicketDisplay
{
    /// <summary>
    /// Interaction logic for ElectronicTicketItem.xaml
    /// </summary>
    public partial class ElectronicTicketItem : Span
    {
        public string PassengerName { get; set; }
        public string TicketNumber { get; set; }

        public ElectronicTicketItem(string command, string name, string ticketNumber)
        {
            InitializeComponent();

            // The trailing space separates the command from the bound name and number, and it is
            // still part of the text sent on click.
            this.TeCommand.Text = command + " ";
            this.PassengerName = name;
            this.TicketNumber = ticketNumber;

            // Set the data context to this object.
            this.DataContext = this;
        }

        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                CommunicationFactory communication = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                // The middle dot is stripped, so a shown *TE001· is sent as *TE001 followed by the
                // trailing space added in the constructor.
                string command = this.TeCommand.Text.Replace("·", string.Empty);
                Dictionary<string, object> Parameters = new Dictionary<string, object>();
                Dictionary<string, object> ResultParameters = new Dictionary<string, object>();
                
                Parameters.Add("Command", command);
                ResultParameters = App.HostContainer.InvokePluginCommand("GetTicketCommand", Parameters, null);
                // The parent must be a Span, and its whole content, this item included, is
                // replaced by the returned span. A failed cast or a missing "Span" key ends in the
                // message dialog.
                Span span = (Span)this.Parent;

                span.Inlines.Clear();
                span.Inlines.Add((Span)ResultParameters["Span"]);
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }
        }
    }
}
