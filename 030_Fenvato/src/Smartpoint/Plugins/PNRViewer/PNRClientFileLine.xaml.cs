/*
 * Shows one client-file association as a run of inline text whose pieces are pruned at
 * construction, and opens that profile at agency, business or personal level when clicked. The
 * constructor compares the association's host and agency with the active terminal's host and the
 * booking file's agency PCC. Parts that would repeat the user's own context are removed from the
 * markup-defined inlines, leaving only the parts that differ. Each click handler builds a
 * name-keyed parameter dictionary and calls a host plugin command. The dictionary grows by one key
 * per level, from agency through business to personal. Desktop exceptions are logged and rethrown,
 * while any other exception is logged and shown to the user in a dialog.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{   
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Documents;
    using Fenvato.Smartpoint;
    using Fenvato.TravelData;
    using Fenvato.Smartpoint.Helpers;

    /// <summary>
    /// PNRClientFileLine
    /// </summary>
    public partial class PNRClientFileLine: Span
    {
        #region Properties

        /// <summary>
        /// Gets the client file association property.
        /// </summary>
        /// <value>The client file association property.</value>
        public ClientFileAssociation ClientFileAssociationProperty
        {
            // Set only by the constructor; the click handlers read Host, AgencyTitle,
            // BusinessTitle and PersonalTitle from it.
            get; 
            private set;
        }
        #endregion
        #region Controls/Inits

        /// <summary>
        /// Initializes a new instance of the <see cref="PNRClientFileLine" /> class.
        /// </summary>
        /// <param name="clientFileAssociation">The client file association.</param>
        /// <param name="pnr">The PNR.</param>
        public PNRClientFileLine(ClientFileAssociation clientFileAssociation, BookingFile pnr)
        {
            // Must run first, because the named elements CommandLetter, HostCode, AgencyLink,
            // PccRun, SeparatorSlash and SeparatorDash come from the markup and are edited below.
            this.InitializeComponent();

            this.ClientFileAssociationProperty = clientFileAssociation;

            // The host is taken from the GDS of the currently active terminal control, so the same
            // association can render differently depending on which terminal is current when the
            // line is built.
            Gds currentHost = FormatsHelper.GetHost(App.UIHelper.CurrentTEControl.CurrentGds);
            // Elsavan as current host gives "C"; every other host gives "S".
            this.CommandLetter.BoundText = (currentHost == Gds.Elsavan) ? "C" : "S";

            // The host prefix appears only for a profile on another host; only Elsavan maps to 1G,
            // every other host is written as 1V.
            if (this.ClientFileAssociationProperty.Host == currentHost)
            {
                // Removing the element from Inlines drops it from the rendered text entirely,
                // instead of leaving an empty run in place.
                this.Inlines.Remove(this.HostCode);
            }
            else
            {
                string wrableHost = (this.ClientFileAssociationProperty.Host == Gds.Elsavan) ? "1G" : "1V";
                this.HostCode.BoundText = wrableHost + "/";
            }

            // CurrentAgencyPcc must be non-null, since its Length is read straight away.
            string myPcc = pnr.CurrentAgencyPcc;
            if (myPcc.Length == 4)
            {
                // Only a 4-character PCC is trimmed, and TrimStart removes every leading zero.
                // "00XY" becomes "XY" and "0A1B" becomes "A1B", while the 3-character "012" stays
                // as it is. "0000" would become an empty string.
                myPcc = myPcc.TrimStart('0');
            }

            // Case-insensitive match against the trimmed PCC. AgencyTitle "xy" matches "00XY", so
            // the line shows the agency link without a PCC. Equals is called on AgencyTitle, so
            // AgencyTitle must be non-null.
            if (this.ClientFileAssociationProperty.AgencyTitle.Equals(myPcc, StringComparison.OrdinalIgnoreCase))
            {
                // PccRun sits inside AgencyLink, so it has to be removed from the link's own
                // Inlines and not from the span's.
                this.AgencyLink.Inlines.Remove(this.PccRun);
                // The slash is dropped together with the PCC so that no stray separator is left
                // before the next part.
                this.Inlines.Remove(this.SeparatorSlash);
            }
            else
            {
                // Only reached when the agency differs from the booking's own, so the foreign
                // agency title becomes visible.
                this.PccRun.BoundText = this.ClientFileAssociationProperty.AgencyTitle;
            }

            if (String.IsNullOrEmpty(this.ClientFileAssociationProperty.PersonalTitle))
            {
                // Without a personal title there is nothing after the dash, so the dash goes as
                // well.
                this.Inlines.Remove(this.SeparatorDash);
            }

            // Set after all pruning so that bindings in the markup resolve against this instance's
            // properties.
            this.DataContext = this;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the AgencyLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void AgencyLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TEControl comTool = App.UIHelper.CurrentTEControl;

            // The keys are plain strings read by name on the receiving side, so changing their
            // spelling breaks the command.
            Dictionary<string, object> parameters = new Dictionary<string,object>();
            parameters.Add("Terminal", comTool);
            parameters.Add("Host", this.ClientFileAssociationProperty.Host);
            parameters.Add("PCC", this.ClientFileAssociationProperty.AgencyTitle);

            try
            {
                // The null third argument is passed through unchanged. The specific Desktop
                // exceptions below are logged verbosely and rethrown to the caller, and they must
                // stay ahead of the catch-all Exception clause, which would otherwise absorb them.
                App.HostContainer.InvokePluginCommand("ShowAgencyClientFile", parameters, null);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing clientLink_PreviewMouseLeftButtonDown method");
                // A bare throw keeps the original stack trace.
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing clientLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing clientLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing clientLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing clientLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                // Handle general exceptions
                Tracing.LogError(ex, ex.ToString());
                // error message to user
                App.UIHelper.ShowMessageDialog(ex.Message);

            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the businessLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void businessLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TEControl comTool = App.UIHelper.CurrentTEControl;

            // Same keys as the agency handler plus BusinessFileTitle, which narrows the target to
            // one business profile within that agency.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Terminal", comTool);
            parameters.Add("Host", this.ClientFileAssociationProperty.Host);
            parameters.Add("PCC", this.ClientFileAssociationProperty.AgencyTitle);
            parameters.Add("BusinessFileTitle", this.ClientFileAssociationProperty.BusinessTitle);

            try
            {
                // Any exception other than the five Desktop types is logged and shown as a message
                // dialog, then swallowed, so the click ends normally.
                App.HostContainer.InvokePluginCommand("ShowBusinessClientFile", parameters, null);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing businessLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing businessLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing businessLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing businessLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing businessLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                // Handle general exceptions
                Tracing.LogError(ex, ex.ToString());
                // error message to user
                App.UIHelper.ShowMessageDialog(ex.Message);

            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the personalLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void personalLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TEControl comTool = App.UIHelper.CurrentTEControl;

            // Carries all four identifying keys plus the terminal. BusinessFileTitle is passed
            // even though the command opens a personal profile, so the personal file is located
            // beneath its business and agency.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Terminal", comTool);
            parameters.Add("Host", this.ClientFileAssociationProperty.Host);
            parameters.Add("PCC", this.ClientFileAssociationProperty.AgencyTitle);
            parameters.Add("BusinessFileTitle", this.ClientFileAssociationProperty.BusinessTitle);
            parameters.Add("PersonalFileTitle", this.ClientFileAssociationProperty.PersonalTitle);

            try
            {
                // Uses the same exception policy as the other two handlers: Desktop exceptions are
                // rethrown, and anything else is reported in a dialog and swallowed.
                App.HostContainer.InvokePluginCommand("ShowPersonalClientFile", parameters, null);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing personalLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing personalLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing personalLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing personalLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing personalLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                // Handle general exceptions
                Tracing.LogError(ex, ex.ToString());
                // error message to user
                App.UIHelper.ShowMessageDialog(ex.Message);

            }
        }
        #endregion
    }
}
