/*
 * Clears the current pane and then throws DivideByZeroException, so Execute never returns a value
 * and the exception goes to whatever called it.
 */
using System;
using Fenvato.Smartpoint.Helpers.UI;


namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class ErrorSpecialEntry : ISpecialEntry
    {
        public ErrorSpecialEntry()
        {
        }

        public bool Execute()
        {
            UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);

            throw new DivideByZeroException();           
        }
    }
}
