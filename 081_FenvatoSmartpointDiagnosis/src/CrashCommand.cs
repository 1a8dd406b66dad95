/*
 * Plugin command that, for any entry starting with #CRASH, throws an unhandled exception on a new
 * thread.
 */
using System;
using Fenvato.Smartpoint.Diagnosis.Interfaces;

namespace Fenvato.Smartpoint.Diagnosis
{
    class CrashCommand : IPluginCommand
    {
        public bool MustExecute(string entry)
        {
            return entry.StartsWith("#CRASH");
        }

        public bool Execute(string entry)
        {
            // Dividing by zero throws DivideByZeroException here, where nothing catches it, so it
            // reaches the domain's unhandled-exception event.
            System.Threading.Thread crashThread = new System.Threading.Thread(x =>
            {
                int i = 1;
                int j = 0;
                int k = i / j;
            });
            crashThread.Start();
            return true;
        }
    }
}
