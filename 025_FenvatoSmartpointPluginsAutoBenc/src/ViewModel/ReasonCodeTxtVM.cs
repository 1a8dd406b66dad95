/*
 * A free-text reason-code entry. It takes its title and placeholder from a ReasonCodeModel, stores
 * the typed text through the base class's Get and Set helpers, and exposes that text as GetValue.
 * One validation rule requires the text to be non-empty.
 */
using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;

namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    public class ReasonCodeTxtVM : ReasonCodeViewModel
    {
        private ReasonCodeModel reasonCode;

        #region Control
        public ReasonCodeTxtVM(ReasonCodeModel reasonCode)
        {
            // Runs on the constructor argument, so the rule is registered before the field is
            // assigned.
            AddValidationRules(reasonCode);
            this.reasonCode = reasonCode;
            this.TxtTitle = reasonCode.Title;
            this.PlaceHolder = reasonCode.Placeholder;
        }

        public string TxtReasonCode
        {
            get { return Get(() => TxtReasonCode); }
            set { Set(() => TxtReasonCode, value); }
        }

        public override string GetValue
        {
            get { return this.TxtReasonCode; }
        }
        #endregion Control

        #region Validation
        protected override void AddValidationRules(object reasonCode)
        {
            if (reasonCode != null)
            {
                string title = ((ReasonCodeModel)reasonCode).Title;
                // The error message names the reason code's title so the user can see which entry
                // failed.
                AddRule(() => TxtReasonCode, () => TxtReasonCode.Length > 0,
                    string.Format("Invalid ReasonCode: {0}", title));
            }
        }
        #endregion Validation
    }
}
