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
        public PositionedFlowDocument()
        {
        }

        /// <summary>
        /// Keeps the screen that <paramref name="terminal"/> shows now, with its scroll offset and
        /// caret, so that it can be put back later.
        /// </summary>
        public PositionedFlowDocument(System.Windows.Controls.RichTextBox terminal)
        {
            this.Document = terminal.Document;
            this.VerticalScrollOffset = terminal.VerticalOffset;
            this.CaretPosition = terminal.CaretPosition;
        }

        public FlowDocument Document { get; set; }

        public double VerticalScrollOffset { get; set; }

        public TextPointer CaretPosition { get; set; }
    }
}

namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using CefSharp.Wpf;

    /// <summary>
    /// The content of a browser window: a Chromium web browser (<see cref="WebBrowserControl"/>)
    /// that shows the address it is given, under a bar of Back, Forward and Reload buttons.
    /// </summary>
    public class SmartBrowserControl : UserControl
    {
        private readonly StackPanel navigationButtons = new StackPanel { Orientation = Orientation.Horizontal };

        public SmartBrowserControl()
        {
            this.WebBrowserControl = new ChromiumWebBrowser();
            this.navigationButtons.Children.Add(this.CreateButton("Back", () => this.WebBrowserControl.Back()));
            this.navigationButtons.Children.Add(this.CreateButton("Forward", () => this.WebBrowserControl.Forward()));
            this.navigationButtons.Children.Add(this.CreateButton("Reload", () => this.WebBrowserControl.Reload()));
            var panel = new DockPanel();
            DockPanel.SetDock(this.navigationButtons, Dock.Top);
            panel.Children.Add(this.navigationButtons);
            panel.Children.Add(this.WebBrowserControl);
            this.Content = panel;
        }

        /// <summary>
        /// Gets the browser that shows the pages; plug-ins bind their objects to its scripts and
        /// hand it their download handler.
        /// </summary>
        public ChromiumWebBrowser WebBrowserControl { get; private set; }

        /// <summary>
        /// Gets or sets whether the Back, Forward and Reload buttons are shown.
        /// </summary>
        public bool ShowNavigationButtons
        {
            get { return this.navigationButtons.Visibility == Visibility.Visible; }
            set { this.navigationButtons.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public void NavigateTo(string url)
        {
            this.WebBrowserControl.Load(url);
        }

        public void NavigateTo(Uri url)
        {
            this.WebBrowserControl.Load(url.ToString());
        }

        /// <summary>
        /// Stops the page loading and leaves it, when the window that shows the browser closes.
        /// </summary>
        public void Close()
        {
            this.WebBrowserControl.Stop();
            this.WebBrowserControl.Load("about:blank");
        }

        private Button CreateButton(string text, Action action)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += (sender, e) => action();
            return button;
        }
    }
}
