/*
 * Handles entries starting with "#HANGTIME ". It sets the hang checker's limit from a number of
 * seconds and echoes it back, or clears the terminal and prints usage on bad input.
 */
using Fenvato.Smartpoint.Diagnosis.Interfaces;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Diagnosis
{
    class HangTimeCommand : IPluginCommand
    {
        string Command = "#HANGTIME ";
        public bool MustExecute(string entry)
        {
            return entry.StartsWith(Command);
        }

        public bool Execute(string entry)
        {
            string seconds = entry.Replace(Command, string.Empty);
            int milisecondsTime;

            // The parsed value is in seconds, whatever the variable name says, so "#HANGTIME 3"
            // sets a 3000 ms limit.
            if (int.TryParse(seconds, out milisecondsTime))
            {
                UIHelper.Instance.AddMessageInTerminal(string.Format("HANG TIME CHANGED TO {0}", seconds), UIHelper.Instance.CurrentTEControl, true);
                HangCheckerThread.hangLimitMilisecondsSeconds = milisecondsTime * 1000;
            }
            else
            {
                UIHelper.Instance.ClearContent(UIHelper.Instance.CurrentTEControl);
                UIHelper.Instance.AddMessageInTerminal("WRONG FORMAT. USAGE: #HANGTIME TIME_IN_SECONDS ", UIHelper.Instance.CurrentTEControl, true);
            }
            // Returns true even on bad input, so the plugin consumes every matching entry.
            return true;
        }
    }
}
