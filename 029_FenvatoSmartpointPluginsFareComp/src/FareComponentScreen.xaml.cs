/*
 * Paragraph listing fare components. The constructor stores the collection and appends one
 * ComponentLine per component to ComponentLinesSpan, in collection order. Each line's click
 * handlers can then open that component's rules.
 */
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.FareComponentDisplay
{
    public partial class FareComponentScreen : SmartParagraph
    {

        public FareComponentScreen(Collection<FareComponent> components)
        {
            InitializeComponent();
            this.DataContext = this;
            this.Components = components;
            LoadFareComponents();
        }

        public Collection<FareComponent> Components { get; set; }

        private void LoadFareComponents()
        {
            foreach (FareComponent component in Components)
            {
                ComponentLine line = new ComponentLine(component);
                ComponentLinesSpan.Inlines.Add(line);
            }
        }
    }
}
