using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.SPInterceptor.Commands.Terminal
{
    /// <summary>
    /// An intercepted host entry that is sent as typed; its answer is shown with the links and
    /// texts of the <see cref="ViewLines"/> whose response pattern matches an answer line. The
    /// <see cref="PreRequestSend"/> action runs before the entry is sent, <see cref="PostRender"/>
    /// once the answer is shown.
    /// </summary>
    public class TerminalRequest : SmartCommand
    {
        public TerminalRequest(string id, string command)
            : base(id, command)
        {
        }

        public List<ViewLine> ViewLines { get; set; }

        /// <summary>Whether the tab stops of the answer become links.</summary>
        public bool BasicTabStopLinkView { get; set; }

        public Action PreRequestSend { get; set; }

        public Action PostRender { get; set; }

        protected override FlowDocument CreateScreen(string input, TEControl terminal)
        {
            if (this.PreRequestSend != null)
            {
                this.PreRequestSend();
            }

            ReadOnlyCollection<string> answer = terminal.Connection.SendEntry(input);
            var screen = new FlowDocument();
            foreach (string line in answer ?? new ReadOnlyCollection<string>(new string[0]))
            {
                var paragraph = new Paragraph(new Run(line));
                foreach (ViewLine viewLine in (this.ViewLines ?? new List<ViewLine>()).Where(v => v.Matches(line)))
                {
                    foreach (IViewObject viewObject in viewLine.ViewObjects)
                    {
                        paragraph.Inlines.Add(new Run(" "));
                        paragraph.Inlines.Add(viewObject.CreateInline(terminal));
                    }
                }

                screen.Blocks.Add(paragraph);
            }

            if (this.BasicTabStopLinkView)
            {
                UIHelper.Instance.AddTabstopsToAllLinks(screen);
            }

            return screen;
        }

        protected override void ShowScreen(FlowDocument screen, TEControl terminal)
        {
            base.ShowScreen(screen, terminal);
            if (this.PostRender != null)
            {
                this.PostRender();
            }
        }
    }

    /// <summary>The links and texts added to the answer lines that match <see cref="ResponseEntry"/>.</summary>
    public class ViewLine
    {
        public ViewLine(string responseEntry, List<IViewObject> viewObjects)
        {
            this.ResponseEntry = responseEntry ?? string.Empty;
            this.ViewObjects = viewObjects ?? new List<IViewObject>();
        }

        /// <summary>Pattern (regular expression, case ignored) of the answer lines.</summary>
        public string ResponseEntry { get; private set; }

        public List<IViewObject> ViewObjects { get; private set; }

        public bool Matches(string line)
        {
            return Regex.IsMatch(line ?? string.Empty, this.ResponseEntry, RegexOptions.IgnoreCase);
        }
    }

    /// <summary>An element added to an answer line.</summary>
    public interface IViewObject
    {
        string Id { get; }

        Inline CreateInline(TEControl terminal);
    }

    /// <summary>
    /// A link on an answer line showing <see cref="Value"/>: it sends <see cref="Command"/> to the
    /// host, or with <see cref="Type"/> "Browser" opens <see cref="Command"/> as an address.
    /// </summary>
    public class Link : IViewObject
    {
        public const string BrowserType = "Browser";

        public string Id { get; set; }

        public LocalizeText ToolTip { get; set; }

        public string Command { get; set; }

        public string Value { get; set; }

        public string Type { get; set; }

        public Inline CreateInline(TEControl terminal)
        {
            var link = new Hyperlink(new Run(string.IsNullOrEmpty(this.Value) ? this.Command : this.Value));
            if (this.ToolTip != null && this.ToolTip.Key.Length > 0)
            {
                link.ToolTip = this.ToolTip.Text;
            }

            link.Click += (sender, e) =>
            {
                if (string.Equals(this.Type, BrowserType, StringComparison.OrdinalIgnoreCase))
                {
                    Util.Helper.OpenSmartBrowser(this.Id, this.Value, this.Command, false);
                }
                else
                {
                    Fenvato.Smartpoint.Helpers.Core.CoreHelper.Instance.SendHostCommand(this.Command, terminal);
                }
            };
            return link;
        }
    }

    /// <summary>A text added to an answer line.</summary>
    public class Text : IViewObject
    {
        public string Id { get; set; }

        public string Value { get; set; }

        public Inline CreateInline(TEControl terminal)
        {
            return new Run(this.Value);
        }
    }
}
