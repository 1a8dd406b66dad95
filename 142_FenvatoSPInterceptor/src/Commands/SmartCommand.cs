/*
 * Runs an intercepted entry in three steps. The subclass builds a FlowDocument with CreateScreen,
 * RunCommand may add a back link at the top or bottom, and ShowScreen puts the document in place
 * of the terminal's content. Id and Command are fixed at construction, while the back link
 * settings can change before each run. Any failure other than an SPInterceptorException is wrapped
 * so that its message names the entry and the command's Id.
 */
using System;
using System.Windows.Documents;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.SPInterceptor.Exceptions;

namespace Fenvato.SPInterceptor.Commands
{
    /// <summary>
    /// What the intercepted entries share: the screen they show, with its optional back link that
    /// goes back to the terminal's previous screen.
    /// </summary>
    public abstract class SmartCommand : ISmartCommand
    {
        private const string DefaultBackButtonText = "Back";

        protected SmartCommand(string id, string command)
        {
            this.Id = id;
            this.Command = command;
        }

        public string Id { get; private set; }

        public string Command { get; private set; }

        public bool BackButton { get; set; }

        public string BackButtonText { get; set; }

        public ButtonVerticalPosition BackButtonVerticalPosition { get; set; }

        public void RunCommand(string input, TEControl terminal)
        {
            try
            {
                FlowDocument screen = this.CreateScreen(input, terminal);
                if (this.BackButton)
                {
                    Paragraph back = this.CreateBackLink(terminal);
                    // Top inserts the link only when the document already has a first block. An
                    // empty screen, and any position other than Top, gets the link appended
                    // instead.
                    if (this.BackButtonVerticalPosition == ButtonVerticalPosition.Top && screen.Blocks.FirstBlock != null)
                    {
                        screen.Blocks.InsertBefore(screen.Blocks.FirstBlock, back);
                    }
                    else
                    {
                        screen.Blocks.Add(back);
                    }
                }

                this.ShowScreen(screen, terminal);
            }
            catch (SPInterceptorException)
            {
                // Exceptions already of the interceptor's own kind are rethrown unchanged, so they
                // are never wrapped twice.
                throw;
            }
            catch (Exception ex)
            {
                // Example: input "XY" with Id "cmd1" that fails with "boom" gives "The entry XY
                // (cmd1) failed: boom". The original exception is kept as the inner exception.
                throw new SPInterceptorCommandExcecutionException("The entry " + input + " (" + this.Id + ") failed: " + ex.Message, ex);
            }
        }

        /// <summary>Sends the entry and builds the screen of its answer.</summary>
        protected abstract FlowDocument CreateScreen(string input, TEControl terminal);

        /// <summary>Shows <paramref name="screen"/> in place of the terminal's content.</summary>
        protected virtual void ShowScreen(FlowDocument screen, TEControl terminal)
        {
            UIHelper.Instance.SetTerminalContent(terminal, screen, true);
        }

        private Paragraph CreateBackLink(TEControl terminal)
        {
            // A null or empty BackButtonText falls back to "Back".
            var link = new Hyperlink(new Run(string.IsNullOrEmpty(this.BackButtonText) ? DefaultBackButtonText : this.BackButtonText));
            // The click runs the history-back command against the terminal's TerminalRTB.
            link.Click += (sender, e) => SmartpointCommands.TEHistoryBack.Execute(null, terminal.TerminalRTB);
            return new Paragraph(link);
        }
    }
}
