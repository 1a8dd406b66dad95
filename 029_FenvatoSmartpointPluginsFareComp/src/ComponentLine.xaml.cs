/*
 * Renders one fare component as an inline span whose parts can be clicked to open its rules. A
 * click on the index, city pair or fare basis asks the current terminal connection's factory for
 * summary, penalty or full rules for the component's index. The terminal content is then replaced
 * by a RulesScreen that keeps the screen it replaced.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Plugins.FareComponentDisplay
{
    public partial class ComponentLine : Span
    {
        public ComponentLine(FareComponent component)
        {
            InitializeComponent();
            // Binding source is the line itself, so markup paths resolve through its Component
            // property.
            DataContext = this;
            this.Component = component;
        }
        public FareComponent Component { get; set; }
        private void ShowRulesScreen(string rulesType)
        {
            ReadOnlyCollection<string> ruleLines = null;
            try
            {
                // The cast expects the communication factory to be an ElsavanFactory; any other
                // type throws here and is reported by the catch below.
                Fenvato.TravelData.Factory.ElsavanFactory factory = (Fenvato.TravelData.Factory.ElsavanFactory)App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                switch (rulesType)
                {
                    case "SUMMARY":
                        ruleLines = factory.FareQuoteSummaryRules(Component.IndexNumber);
                        break;
                    case "ALL":
                        ruleLines = factory.FareQuoteRules(Component.IndexNumber, Fenvato.TravelData.RuleSections.All);
                        break;
                    case "PENALTIES":
                        ruleLines = factory.FareQuoteRules(Component.IndexNumber, Fenvato.TravelData.RuleSections.Penalties);
                        break;
                }
            
            }
            catch (Exception ex)
            {
                // Any failure shows its message and returns before the terminal content is
                // touched.
                App.UIHelper.ShowMessageDialog(ex.Message);
                return;
            }
            // The current content is captured before it is replaced so RulesScreen's back link can
            // restore it.
            var lastScreen = App.UIHelper.GetTerminalContent(App.UIHelper.CurrentTEControl);
            RulesScreen rulesScreen = new RulesScreen(ruleLines, lastScreen);
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, rulesScreen, true);
        }

        private void IndexNumber_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowRulesScreen("SUMMARY");
        }

        private void CityPair_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowRulesScreen("PENALTIES");
        }

        private void FareBasis_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowRulesScreen("ALL");
        }
    }
}
