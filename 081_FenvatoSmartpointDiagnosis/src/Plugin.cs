/*
 * Entry point the host calls through Execute. It subscribes to the domain exception events and the
 * host's ready event, registers the three terminal commands, and creates the log manager and hang
 * checker. Once the host is ready, it starts intercepting terminal entries and starts the hang
 * watchdog. A matching entry is run and, when the command returns true, marked handled and
 * emptied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Diagnosis.Interfaces;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Diagnosis
{
    [SmartPointPlugin(Developer = "Alex Example", Company = "Fenvato", Description = "Diagnosys utilities", Version = "1.0", Build = "1")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Null until Execute assigns it, which the ?. calls in the exception handlers allow for.
        /// </summary>
        private static LogFileManager logManager;

        private HangCheckerThread hangChecker;
        private List<IPluginCommand> handledEntries;

        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
            // The exception handlers are attached before the log manager exists. An exception in
            // between is skipped by the null-conditional calls.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            AppDomain.CurrentDomain.FirstChanceException += CurrentDomainOnFirstChanceException;

            handledEntries = new List<IPluginCommand>
            {
                new HangCommand(),
                new HangTimeCommand(),
                new CrashCommand()
            };

            logManager = new LogFileManager();
            hangChecker = new HangCheckerThread(logManager);
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;
            hangChecker.Start();
        }

        private void OnTerminalPreSend(object sender, TerminalEventArgs terminalEventArgs)
        {
            string command = terminalEventArgs.TerminalEntry;

            // The first command whose MustExecute accepts the entry wins, so list order decides
            // when prefixes overlap.
            var pluginCommand = handledEntries.FirstOrDefault(a => a.MustExecute(command));

            if (pluginCommand != null)
            {
                // All three registered commands return true in every case, so any matching entry
                // is handled.
                if (pluginCommand.Execute(command))
                {
                    terminalEventArgs.Handled = true;
                    terminalEventArgs.TerminalEntry = string.Empty;
                }
            }
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            logManager?.PrintCrashUIThreadStack(unhandledExceptionEventArgs);
        }

        /// <summary>
        /// Raised for every exception thrown in the domain, caught or not; the log manager filters
        /// by type.
        /// </summary>
        private void CurrentDomainOnFirstChanceException(object sender,
            FirstChanceExceptionEventArgs firstChanceExceptionEventArgs)
        {
            logManager?.LogDomainException(firstChanceExceptionEventArgs);
        }
    }
}
