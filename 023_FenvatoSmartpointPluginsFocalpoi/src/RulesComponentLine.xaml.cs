/*
 * One clickable fare-component line whose bindings read its own properties. Clicking the rules
 * link fetches the component's fare rules. It then swaps the terminal content for a rules screen
 * that keeps the old content so it can be restored.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for RulesComponentLine.xaml
    /// </summary>
    public partial class RulesComponentLine : Span
    {
        public RulesComponentLine(AirfareComponent component, int indexNumber)
        {
            this.InitializeComponent();
            // Stored as text for binding.
            this.LineNumber = indexNumber.ToString();
            this.Component = component;
            this.DataContext = this;
        }

        public string LineNumber { get; set; }

        public AirfareComponent Component { get; set; }

        public string RuleAppliesText
        {
            get
            {
                // Empty when the component's rules do not apply, so the bound text shows nothing.
                if (!this.Component.RulesApply)
                {
                    return string.Empty;
                }

                return "RULE/ROUTE APPLIES";
            }
        }

        /// <summary>
        /// Terminal-level exceptions (not signed on, general, locked keyboard, bad XML or version,
        /// null response) are logged and rethrown to whatever raised the event. Anything else is
        /// shown in a message dialog, and the screen is left unchanged.
        /// </summary>
        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ReadOnlyCollection<string> lines = null;

            try
            {
                // The cast requires the current connection's communication factory to be a
                // ElsavanFactory. Any other type throws here and ends up in the general handler
                // below.
                ElsavanFactory factory = (ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                lines = factory.GetFareRules(this.Component);
            }
            catch (DesktopUserNotSignedOnException ex)
            {
                Tracing.LogVerbose("User not signed-on in [" + this.ToString() + "] in rules link click handler");
                // A bare throw keeps the original stack trace.
                throw;
            }
            catch (DesktopGeneralException ex)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] in rules link click handler");
                throw;
            }
            catch (DesktopKeyboardLockedException ex)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] in rules link click handler");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException ex)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException ex)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
                return;
            }

            // The current content is captured before it is replaced, because the back link on
            // RulesScreen restores exactly this document.
            FlowDocument previousScreen = App.UIHelper.GetTerminalContent(App.UIHelper.CurrentTEControl);
            RulesScreen screen = new RulesScreen(lines, previousScreen);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, screen, true);
        }
    }
}
