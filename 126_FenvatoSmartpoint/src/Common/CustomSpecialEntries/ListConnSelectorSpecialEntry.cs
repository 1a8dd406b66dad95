/*
 * Clears the current pane and prints a numbered list of the connection types available in it, with
 * one description per line, numbered from 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using DesktopInstrumentation;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    class ListConnSelectorSpecialEntry : ISpecialEntry
    {
        public ListConnSelectorSpecialEntry()
        {
        }

        public bool Execute()
        {
            UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);

            var stringBuilder = new StringBuilder();
            // Numbers follow the enumeration order of AvailableConnectionTypes; with three types
            // the lines start 1, 2 and 3, each followed by the ListConnSelectorSpace text and the
            // description.
            int i = 1;
            IEnumerable<string> DescriptionConnTypes = UIHelper.Instance.CurrentTEControl.SmartpointUserControl.AvailableConnectionTypes.Select(p => p.Description);
            foreach (var Description in DescriptionConnTypes)
            {
                stringBuilder.AppendLine(i.ToString(System.Globalization.CultureInfo.InvariantCulture) + ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorSpace + Description);
                i++;
            }
            UIHelper.Instance.ShowMessageInTerminal(stringBuilder.ToString(), UIHelper.Instance.CurrentTEControl, true);
            return true;
        }
    }
}
