/*
 * Prints either the primary or the secondary cryptic language of the stored pane, as chosen by the
 * constructor flag, as one line in that pane.
 */
using System;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class LanguagesSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        private bool isPrimaryLanguage;
        public LanguagesSpecialEntry(TEControl teControl, bool isPrimaryLanguage)
        {
            this.teControl = teControl;
            this.isPrimaryLanguage = isPrimaryLanguage;
        }
        public bool Execute()
        {
            string msg;
            // true selects the primary template and getter, and false the secondary pair; either
            // way the message is one formatted line ending in a newline.
            if (isPrimaryLanguage)
            {
                msg = string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypPrimaryLanguageValue, UIHelper.Instance.GetPrimaryCrypticLanguage(teControl)) + Environment.NewLine;
            }
            else
            {
                msg = string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypSecondaryLanguageValue, UIHelper.Instance.GetSecondaryCrypticLanguage(teControl)) + Environment.NewLine;
            }

            UIHelper.Instance.ShowMessageInTerminal(msg, teControl);

            return true;
        }
    }
}
