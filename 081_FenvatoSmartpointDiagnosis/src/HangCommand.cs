/*
 * Handles entries starting with "#HANGAPP ". It blocks the thread that raised the terminal event
 * for the given number of seconds, or prints usage when the rest is not an integer.
 */
using System;
using System.Threading;
using Fenvato.Smartpoint.Diagnosis.Interfaces;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Diagnosis
{
    class HangCommand : IPluginCommand
    {
        string Command = "#HANGAPP ";
        public bool MustExecute(string command)
        {
            return command.StartsWith(Command);
        }

        public bool Execute(string command)
        {
            int seconds;

            // Replace removes the prefix, so "#HANGAPP 5" leaves "5" and the sleep lasts 5000 ms.
            if (int.TryParse(command.Replace(Command, string.Empty), out seconds))
            {
                Thread.Sleep(seconds * 1000);
            }
            else
            {
                UIHelper.Instance.AddMessageInTerminal(string.Format("WRONG FORMAT. USAGE: #HANGAPP {0}", " TIME_IN_SECONDS "), UIHelper.Instance.CurrentTEControl, true);
            }

            return true;
        }
    }
}
