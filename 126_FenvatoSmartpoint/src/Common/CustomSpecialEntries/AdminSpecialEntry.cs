/*
 * Clears the current terminal, then starts the admin tool executable and reports the entry as
 * handled.
 */
using System.IO;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    internal class AdminSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Calls special Admin Executable to generate Custom Entry
        /// </summary>
        public bool Execute()
        {
            UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl, true);
            // A relative file name resolves against the process's current working directory.
            CoreHelper.Instance.RunExe(new FileInfo("Fenvato.Smartpoint.AdminTool.exe"));
            return true;
        }
    }
}
