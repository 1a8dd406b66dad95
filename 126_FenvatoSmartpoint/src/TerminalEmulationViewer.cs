using System.Collections.ObjectModel;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// A small terminal inside a text: <see cref="MakeEntry"/> sends an entry over the current
    /// terminal's connection and shows the host's answer here; the up and down links page
    /// through it.
    /// </summary>
    public class TerminalEmulationViewer : Span
    {
        private readonly Span content = new Span();

        public TerminalEmulationViewer()
        {
            this.MoveUpLink = new Hyperlink(new Run("MU"));
            this.MoveDownLink = new Hyperlink(new Run("MD"));
            this.MoveUpLink.Click += (s, e) => this.MakeEntry("MU");
            this.MoveDownLink.Click += (s, e) => this.MakeEntry(CommonConstants.MORE_COMMAND);
            this.Inlines.Add(this.content);
        }

        public Hyperlink MoveUpLink { get; private set; }

        public Hyperlink MoveDownLink { get; private set; }

        /// <summary>Sends <paramref name="entry"/> to the host and shows the answer.</summary>
        public void MakeEntry(string entry)
        {
            TEControl terminal = UIHelper.Instance.CurrentTEControl;
            if (terminal == null || terminal.Connection == null)
            {
                return;
            }

            ReadOnlyCollection<string> response = terminal.Connection.SendEntry(entry);
            this.ClearContent();
            if (response == null)
            {
                return;
            }

            foreach (string line in response)
            {
                this.content.Inlines.Add(new Run(line));
                this.content.Inlines.Add(new LineBreak());
            }

            this.Inlines.Add(this.MoveUpLink);
            this.Inlines.Add(new Run(" "));
            this.Inlines.Add(this.MoveDownLink);
        }

        /// <summary>Removes the answer shown.</summary>
        public void ClearContent()
        {
            this.content.Inlines.Clear();
            this.Inlines.Remove(this.MoveUpLink);
            this.Inlines.Remove(this.MoveDownLink);
            this.Inlines.Clear();
            this.Inlines.Add(this.content);
        }

        /// <summary>Folds the viewer: nothing of it is shown.</summary>
        public void Collapse()
        {
            this.ClearContent();
        }
    }
}

namespace Fenvato.Smartpoint.Common
{
    using System.Windows.Documents;

    /// <summary>
    /// A terminal screen kept with where it was scrolled to and where the caret was.
    /// </summary>
    public class PositionedFlowDocument
    {
        public FlowDocument Document { get; set; }

        public double VerticalScrollOffset { get; set; }

        public TextPointer CaretPosition { get; set; }
    }
}

namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// The content of a browser window: a web browser that shows the address it is given.
    /// </summary>
    public class SmartBrowserControl : UserControl
    {
        private readonly WebBrowser browser = new WebBrowser();

        public SmartBrowserControl()
        {
            this.Content = this.browser;
        }

        public void NavigateTo(string url)
        {
            this.browser.Navigate(new Uri(url, UriKind.RelativeOrAbsolute));
        }

        public void NavigateTo(Uri url)
        {
            this.browser.Navigate(url);
        }
    }
}
