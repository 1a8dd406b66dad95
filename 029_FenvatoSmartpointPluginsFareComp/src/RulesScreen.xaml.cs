/*
 * Paragraph showing rule text lines and a back link. Each line is added as a Run followed by a
 * LineBreak and a SmartPlaceHolder, and the back link puts the saved previous FlowDocument back as
 * the terminal content.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Plugins.FareComponentDisplay
{
    public partial class RulesScreen : SmartParagraph
    {
        /// <summary>
        /// Kept only so the back link can restore the screen this one replaced.
        /// </summary>
        private FlowDocument lastScreen;
        public RulesScreen(ReadOnlyCollection<string> lines, FlowDocument previousScreen)
        {
            InitializeComponent();
            this.DataContext = this;
            this.lastScreen = previousScreen;
            foreach (string line in lines)
            {
                this.RulesSpan.Inlines.Add(new Run(line));
                this.RulesSpan.Inlines.Add(new LineBreak());
                this.RulesSpan.Inlines.Add(new SmartPlaceHolder());
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, lastScreen, true);        
        }

    }
}
