/*
 * Builds a span listing a fare's rules, one numbered RulesComponentLine for each fare component.
 * The constructor casts the fare's FareComponents to a ReadOnlyCollection, so that cast must
 * succeed.
 */
namespace Fenvato.Smartpoint.Plugins.FocalpointShopping
    {
        using System;
        using System.Windows;
        using System.Windows.Documents;
        using Fenvato.TravelData;
        using Fenvato.TravelData.Search;
        using Fenvato.Smartpoint.Common;
        using System.Collections.ObjectModel;

        /// <summary>
        /// Interaction logic for OptionRules.xaml
        /// </summary>
        public partial class OptionRules : Span
            {
                public OptionRules(Airfare firstFare)
                    {
                        this.InitializeComponent();
                        this.LoadComponents((ReadOnlyCollection<AirfareComponent>)firstFare.FareComponents);
                    }

                private void LoadComponents(ReadOnlyCollection<AirfareComponent> components)
                    {
                        int counter = 1;

                            foreach (AirfareComponent component in components)
                                {
                                    RulesComponentLine componentLine = new RulesComponentLine(component, counter);

                                        this.ComponentsSpan.Inlines.Add(componentLine);

                                    counter++;
                                }
                    }
            }
    }
