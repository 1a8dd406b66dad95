/*
 * Lists rule text lines one per row, or "RULES NOT FOUND" when there are none. It keeps the
 * previous FlowDocument so the back link can restore it in the terminal.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;


namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// Interaction logic for RulesScreen.xaml
    /// </summary>
    public partial class RulesScreen : SmartParagraph
    {
        FlowDocument lastScreen;

        public RulesScreen(ReadOnlyCollection<string> lines, FlowDocument previousScreen)
        {
            InitializeComponent();
            DataContext = this;

            lastScreen = previousScreen;

            // A null list and an empty list both produce the same "RULES NOT FOUND" message.
            if (lines == null || lines.Count == 0)
            {
                RulesSpan.Inlines.Add(new Run("RULES NOT FOUND"));
                return;
            }

            foreach (string line in lines)
            {
                RulesSpan.Inlines.Add(new Run(line));
                RulesSpan.Inlines.Add(new LineBreak());
                RulesSpan.Inlines.Add(new SmartPlaceHolder());
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {            
            // This redisplays the saved document instead of running a new search.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, lastScreen, true);
        }
    }
}
