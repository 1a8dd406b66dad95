namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Documents;
    using Fenvato.TravelData;

    /// <summary>
    /// PNRCustomCheckRuleLine with functionality of hyperlink
    /// </summary>
    public partial class PNRCustomCheckRuleLine : Span
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PNRCustomCheckRuleLine" /> class.
        /// </summary>
        /// <param name="rule">The rule.</param>
        /// <param name="index">The index.</param>
        public PNRCustomCheckRuleLine(CustomCheckRule rule, int index)
        {
            this.InitializeComponent();
            this.CustomCheckRuleProperty = rule;
            // The index is shown as given; the caller decides whether numbering starts at zero or
            // one.
            this.LineNumber = index;
            this.DataContext = this;
        }

        /// <summary>
        /// Gets the custom check rule property.
        /// </summary>
        /// <value>The custom check rule property.</value>
        public CustomCheckRule CustomCheckRuleProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the index of the output.
        /// </summary>
        /// <value>The index of the output.</value>
        public Int32 LineNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the agency PCC.
        /// </summary>
        /// <value>The agency PCC.</value>
        public string AgencyPcc
        {
            get
            {
                // Four-character PCCs are trimmed of leading zeros, so a PCC of four characters
                // with two leading zeros keeps only its last two.
                string myPcc = this.CustomCheckRuleProperty.Pcc;

                if (myPcc.Length == 4)
                {
                    myPcc = myPcc.TrimStart('0');
                }

                return myPcc;
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the RuleLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void RuleLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The rule is addressed by PCC and rule name joined as RUL*pcc/name; a name containing
            // a slash would change how the command splits.
            string command = "RUL*" + this.AgencyPcc + "/" + this.CustomCheckRuleProperty.Name;
            // The command goes straight to the host; the viewer is not refreshed here.
            App.HostContainer.SendHostCommand(command, App.UIHelper.CurrentTEControl, true);
        }
    }
}
