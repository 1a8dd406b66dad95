using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using System.Collections.Generic;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Client File Remark View Model class
    /// </summary>
    public class PnrClientFileLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// PNR Client File Line View Model constructor
        /// </summary>
        /// <param name="clientFileAssociation">Client File Association reference</param>
        /// <param name="pnr">PNR reference</param>
        public PnrClientFileLineVM(ClientFileAssociation clientFileAssociation, BookingFile pnr)
        {
            // With no booking file, the constructor returns at once. The association, texts and
            // link commands then stay null and the visibility flags stay false, so this line
            // cannot run any plugin.
            if (pnr == null)
            {
                return;
            }

            // The association must not be null past this point, because its host, titles and
            // agency are read without any check.
            ClientFileAssociationProperty = clientFileAssociation;

            // The command letter follows the GDS of the active terminal control, not the host
            // stored on the client file. Any GDS other than Elsavan gets the Worldspan command.
            CommandLetterBoundText = UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan ? Resources.CommandForElsavan : Resources.CommandForWorldSpan;

            // Host
            if (ClientFileAssociationProperty.Host == UIHelper.Instance.CurrentTEControl.Gds)
            {
                // When the client file lives on the same host as the terminal, no host prefix is
                // shown.
                HostCodeVisibility = false;
            }
            else
            {
                // For a foreign host, the host digit is picked the same two-way: Elsavan or else
                // Worldspan. The slash then separates it from the rest of the reference.
                string host = ClientFileAssociationProperty.Host == Gds.Elsavan ? Resources.DigitHostForElsavan : Resources.DigitHostForWorldSpan;
                HostCodeBoundText = host + NonLocalizableResources.SIMBOL_SLASH;
                HostCodeVisibility = true;
            }

            // The current agency PCC is read from the booking file and not from the terminal, so
            // it matches the agency that owns this record.
            string currentPcc = pnr.CurrentAgencyPcc;

            // Only a four-character PCC loses its leading zeros, so "0A1B" becomes "A1B" and
            // "00AB" becomes "AB". A PCC of any other length is compared as it is. This must match
            // how AgencyTitle is stored, or the PCC would always show.
            if (currentPcc.Length == 4)
                currentPcc = currentPcc.TrimStart(new char[] { '0' });

            // PCC and Run
            if (ClientFileAssociationProperty.AgencyTitle.Equals(currentPcc, System.StringComparison.OrdinalIgnoreCase))
            {
                // If the agency title equals the current PCC, ignoring case, both the PCC text and
                // its trailing slash are hidden, because the record is already in that agency.
                PccRunVisibility = false;
                SeparatorSlashVisibility = false;
            }
            else
            {
                // Otherwise, the agency title is shown so the agent can see the file belongs to
                // another PCC.
                PccRunBoundText = ClientFileAssociationProperty.AgencyTitle;
                PccRunVisibility = true;
                SeparatorSlashVisibility = true;
            }

            // Separator Slash
            if (string.IsNullOrEmpty(ClientFileAssociationProperty.PersonalTitle))
            {
                // This runs after the PCC check, so an empty personal title hides the slash even
                // when the PCC is shown. The slash only appears when both a foreign PCC and a
                // personal title exist.
                SeparatorSlashVisibility = false;
            }

            // The three commands are created only on the non-null booking file path. The view must
            // tolerate null commands for lines built without a booking file.
            AgencyLinkCommand = new RelayCommand(AgencyLinkCommandButton);
            BusinessLinkCommand = new RelayCommand(BusinessLinkCommandButton);
            PersonalLinkCommand = new RelayCommand(PersonalLinkCommandButton);
        }

        #region Bound Data Attributes

        #region Text

        /// <summary>
        /// Gets or sets CommandLetterBoundText attribute
        /// </summary>
        public string CommandLetterBoundText { get; set; }

        /// <summary>
        /// Gets or sets HostCodeBoundText attribute
        /// </summary>
        public string HostCodeBoundText { get; set; }

        /// <summary>
        /// Gets or sets PccRunBoundText attribute
        /// </summary>
        public string PccRunBoundText { get; set; }
        #endregion Text

        #region Visibility

        /// <summary>
        /// Gets or sets HostCodeVisibility attribute
        /// </summary>
        public bool HostCodeVisibility { get; set; }

        /// <summary>
        /// Gets or sets PccRunVisibility attribute
        /// </summary>
        public bool PccRunVisibility { get; set; }

        /// <summary>
        /// Gets or sets SeparatorSlashVisibility attribute
        /// </summary>
        public bool SeparatorSlashVisibility { get; set; }

        #endregion Visibility

        #endregion Bound Data Attributes

        #region Properties Area

        /// <summary>
        /// Gets ClientFileAssociation Object
        /// </summary>
        public ClientFileAssociation ClientFileAssociationProperty { get; private set; }

        #endregion Properties Area

        #region ICommand Properties

        /// <summary>
        /// Gets or sets AgencyLinkCommand
        /// </summary>
        public ICommand AgencyLinkCommand { get; set; }

        /// <summary>
        /// Gets or sets BusinessLinkCommand
        /// </summary>
        public ICommand BusinessLinkCommand { get; set; }

        /// <summary>
        /// Gets or sets PersonalLinkCommand
        /// </summary>
        public ICommand PersonalLinkCommand { get; set; }

        #endregion ICommand Properties

        /// <summary>
        /// It allows to manage the Agency title and await the PCC plugin
        /// </summary>
        /// <param name="sender">Not use here</param>
        private void AgencyLinkCommandButton(object sender)
        {
            // The terminal control is read when the link is clicked, not when the line is built,
            // so the plugin gets the terminal that is active now.
            var currentTEControl = UIHelper.Instance.CurrentTEControl;
            var parameters = new Dictionary<string, object>();
            // The three link handlers build nested parameter sets: agency uses host and agency
            // title, business adds the business title, and personal adds the personal title. A
            // plugin can rely on the keys of the outer levels being present too.
            parameters.Add(NonLocalizableResources.CurrentTEControl, currentTEControl);
            parameters.Add(NonLocalizableResources.ClientProperties_HostKey, ClientFileAssociationProperty.Host);
            parameters.Add(NonLocalizableResources.ClientProperties_AgencyTitleKey, ClientFileAssociationProperty.AgencyTitle);

            // The call is synchronous and its response is not used. Whatever the plugin does, it
            // does it before the handler returns.
            Dictionary<string, object> response = CoreHelper.Instance.InvokePluginCommand(PluginCommandHelper.ManageAgencyCommand, parameters);
        }

        /// <summary>
        /// It allows to manage the Business title and await the BS plugin
        /// </summary>
        /// <param name="sender">Not use here</param>
        private void BusinessLinkCommandButton(object sender)
        {
            var currentTEControl = UIHelper.Instance.CurrentTEControl;
            var parameters = new Dictionary<string, object>();
            parameters.Add(NonLocalizableResources.CurrentTEControl, currentTEControl);
            parameters.Add(NonLocalizableResources.ClientProperties_HostKey, ClientFileAssociationProperty.Host);
            parameters.Add(NonLocalizableResources.ClientProperties_AgencyTitleKey, ClientFileAssociationProperty.AgencyTitle);
            parameters.Add(NonLocalizableResources.ClientProperties_BusinessTitleKey, ClientFileAssociationProperty.BusinessTitle);

            // The same plugin invocation as the agency link, under the business command, with the
            // business title added.
            Dictionary<string, object> response = CoreHelper.Instance.InvokePluginCommand(PluginCommandHelper.ManageBusinessCommand, parameters);
        }

        /// <summary>
        /// It allows to manage the Personal title and await the PS plugin
        /// </summary>
        /// <param name="sender">Not use here</param>
        private void PersonalLinkCommandButton(object sender)
        {
            var currentTEControl = UIHelper.Instance.CurrentTEControl;
            var parameters = new Dictionary<string, object>();
            parameters.Add(NonLocalizableResources.CurrentTEControl, currentTEControl);
            parameters.Add(NonLocalizableResources.ClientProperties_HostKey, ClientFileAssociationProperty.Host);
            parameters.Add(NonLocalizableResources.ClientProperties_AgencyTitleKey, ClientFileAssociationProperty.AgencyTitle);
            parameters.Add(NonLocalizableResources.ClientProperties_BusinessTitleKey, ClientFileAssociationProperty.BusinessTitle);
            parameters.Add(NonLocalizableResources.ClientProperties_PersonalTitleKey, ClientFileAssociationProperty.PersonalTitle);

            // Personal is the deepest level, so all three titles are sent even when some of them
            // are empty.
            Dictionary<string, object> response = CoreHelper.Instance.InvokePluginCommand(PluginCommandHelper.ManagePersonalCommand, parameters);
        }
    }
}
