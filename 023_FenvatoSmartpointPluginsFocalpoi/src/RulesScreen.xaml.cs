/*
 * Shows fare rule lines in the terminal and offers a back link that restores the content shown
 * before.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
{
    /// <summary>
    /// Interaction logic for RulesScreen.xaml
    /// </summary>
    public partial class RulesScreen : SmartParagraph
    {
        private FlowDocument lastScreen;

        public RulesScreen(ReadOnlyCollection<string> lines, FlowDocument previousScreen)
        {
            this.InitializeComponent();
            this.DataContext = this;
            this.lastScreen = previousScreen;

            // Each line becomes a run, a line break and a placeholder; an empty list shows one
            // fixed message instead.
            if (lines.Count > 0)
            {
                foreach (string line in lines)
                {
                    this.RulesSpan.Inlines.Add(new Run(line));
                    this.RulesSpan.Inlines.Add(new LineBreak());
                    this.RulesSpan.Inlines.Add(new SmartPlaceHolder());
                }
            }
            else
            {
                this.RulesSpan.Inlines.Add("UNABLE TO PROCESS");
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Puts back the document captured before this screen was shown.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, this.lastScreen, true);
        }
    }
}
