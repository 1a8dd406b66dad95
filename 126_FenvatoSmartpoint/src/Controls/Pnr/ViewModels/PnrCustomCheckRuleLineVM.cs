using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Custom Check Rule Line ViewModel
    /// </summary>
    public class PnrCustomCheckRuleLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Pnr Custom Check Rule Line ViewModel constructor
        /// </summary>
        /// <param name="rule">Custom Check Rule reference</param>
        /// <param name="index">Index</param>
        public PnrCustomCheckRuleLineVM(CustomCheckRule rule, int index)
        {
            // The rule has to be assigned before AgencyPcc runs, because that method reads the
            // rule's PCC. If the order is reversed, it fails on a null reference.
            CustomCheckRuleProperty = rule;
            LineNumber = index;
            // The trimmed PCC is computed once here. If the rule's PCC changes later, RuleLinkText
            // keeps the old value, while the click handler recomputes it.
            PccAgencyName = AgencyPcc();
            RuleLinkCommand = new RelayCommand(RuleLinkCommandMethod);
        }

        /// <summary>
        /// Gets or sets  RuleLinkCommand
        /// </summary>
        public ICommand RuleLinkCommand { get; set; }

        /// <summary>
        /// Gets the attribute LineNumber
        /// </summary>
        public int LineNumber { get; private set; }

        /// <summary>
        /// Gets CustomCheckRuleProperty Object
        /// </summary>
        public CustomCheckRule CustomCheckRuleProperty { get; private set; }

        /// <summary>
        /// Backing field for PccAgencyName attribute
        /// </summary>
        private string pccAgencyName;

        /// <summary>
        /// Raise the change and take the PCC number from Custom Check Rule
        /// </summary>
        public string PccAgencyName
        {
            get
            {
                return pccAgencyName;
            }
            set
            {
                pccAgencyName = value;
                // The notification name comes from a resource string, so it must match the
                // property name exactly or the bindings will not refresh.
                OnPropertyChanged(NonLocalizableResources.PnrCustomCheckRuleLineVMPccAgencyNameProperty);
            }
        }

        /// <summary>
        /// Take the PCC number and trim zeros
        /// </summary>
        /// <returns>PCC number trimmed</returns>
        public string AgencyPcc()
        {
            // The PCC must not be null, because its length is read directly.
            string agency = CustomCheckRuleProperty.Pcc;
            // Only four-character PCCs are stripped of leading zeros; for example, "0ABC" becomes
            // "ABC". Shorter or longer codes are kept as they are.
            if (agency.Length == 4)
                agency = agency.TrimStart(new char[] { '0' });

            return agency;
        }

        /// <summary>
        /// Gets the Custom Check Rule text
        /// </summary>
        public string RuleLinkText
        {
            get
            {
                // An example of the display text is "PCC ABC/RULE1". This text uses the cached
                // PccAgencyName.
                return string.Format("PCC {0}/{1}", PccAgencyName, CustomCheckRuleProperty.Name);
            }
        }

        /// <summary>
        /// Launch the command to show the window
        /// </summary>
        /// <param name="sender">obj</param>
        private void RuleLinkCommandMethod(object sender)
        {
            // The host entry is the custom check prefix, then the trimmed PCC, a slash and the
            // rule name. It is rebuilt on every click.
            string line = NonLocalizableResources.PaxCustomCheckRule + AgencyPcc() + NonLocalizableResources.SIMBOL_SLASH + CustomCheckRuleProperty.Name;
            // The entry is sent to the terminal that is active at click time. The true flag is
            // passed through to the helper as it is.
            CoreHelper.Instance.SendHostCommand(line, UIHelper.Instance.CurrentTEControl, true);
        }
    }
}
