/*
 * Presents one reason-code placeholder as a drop-down of code and description pairs, and the
 * selected code becomes the value substituted into document commands. The constructor registers a
 * rule that the selected key is non-empty, copies the title and placeholder, and preselects the
 * first entry, so a leading empty-key entry fails validation until the user chooses another.
 */
namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model;

    public class ReasonCodeCmbVM : ReasonCodeViewModel
    {
        private ReasonCodeModel reasonModel;
        public ReasonCodeCmbVM(ReasonCodeModel reasonCode)
            : base()
        {
            // The rule is registered before reasonModel is set; its condition reads SelectedItem
            // only when validation runs.
            this.AddValidationRules(reasonCode);

            this.reasonModel = reasonCode;
            this.TxtTitle = reasonCode.Title;
            this.PlaceHolder = reasonCode.Placeholder;

            this.SelectedItem = this.CmbReasonCodes.First();
        }
        /// <summary>
        /// Returns a fresh list copied from the model's reasons on every read, or an empty list
        /// when there is no model.
        /// </summary>
        public List<KeyValuePair<string, string>> CmbReasonCodes
        {
            get
            {
                if (this.reasonModel != null)
                {
                    List<KeyValuePair<string, string>> reasonCodeDictionary = new List<KeyValuePair<string, string>>();
                    foreach (var code in this.reasonModel.Reasons)
                    {
                        reasonCodeDictionary.Add(new KeyValuePair<string, string>(code.Key, code.Value));
                    }

                    return reasonCodeDictionary;
                }

                return new List<KeyValuePair<string, string>>();
            }
        }

        public KeyValuePair<string, string> SelectedItem
        {
            get { return this.Get(() => SelectedItem); }
            set { this.Set(() => SelectedItem, value); }
        }

        public override string GetValue
        {
            // ResolveEntry substitutes the key, not the description.
            get { return this.SelectedItem.Key; }
        }

        protected override void AddValidationRules(object reasonCode)
        {
            if (reasonCode != null)
            {
                string title = ((ReasonCodeModel)reasonCode).Title;
                AddRule(() => this.SelectedItem, () => this.SelectedItem.Key.Length > 0, string.Format("Invalid ReasonCode: {0}", title));
            }
        }
    }
}
