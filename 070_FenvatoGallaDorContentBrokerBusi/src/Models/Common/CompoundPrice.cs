/*
 * A price made of components, whose total is either assigned explicitly or summed on demand. Total
 * returns the stored value when one is set. Otherwise it adds all component amounts into a Price
 * in the first component's currency, or EUR when there are no components.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class CompoundPrice : ICompoundPrice
    {
        public IEnumerable<PriceComponent> Components
        {
            get
            {
                return components;
            }

            set
            {
                components = value;
            }
        }

        public Price Total
        {
            get
            {
                if (total != null)
                {
                    return total;
                } else
                {
                    string currency = "EUR";
                    // Only the first component's currency is read, because the loop breaks after
                    // one item. A null Components throws here.
                    foreach (var component in Components)
                    {
                        currency = component.Currency;
                        break;
                    }
                    return ComputePrice(currency);
                }
            }
            set
            {
                total = value;
            }
        }

        public Price ComputePrice(string currency)
        {
            Price p = new Price(currency);
            // Starts from new Price(currency) and adds each component's Amount through Price's +
            // operator.
            foreach (var component in Components)
            {
                p = p + component.Amount;
            }
            return p;
        }

        private IEnumerable<PriceComponent> components;
        private Price total;
    }
}
