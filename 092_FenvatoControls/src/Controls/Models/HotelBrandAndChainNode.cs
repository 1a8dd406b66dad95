/*
 * A node in a two-level selection tree. A brand node holds a list of chain nodes, and a chain node
 * wraps one Chain and has an empty list. Selection flows in both directions through the IsSelected
 * setter and the SelectionChanged event. Selecting or clearing a brand pushes that value down to
 * every chain. Each chain then raises SelectionChanged, and the brand handles it in
 * OnChainSelectionChanged to recompute its own IsSelected. While the brand reacts to a child, the
 * isSkipSelectionChanged flag stops the recomputed value from being pushed back down or re-raised.
 */
using Caliburn.Micro;
using Fenvato.Controls.Models.Entities;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Fenvato.Controls.Controls.Models
{
    public class HotelBrandAndChainNode : PropertyChangedBase
    {
        private bool isSelected;
        private List<HotelBrandAndChainNode> chains;
        private bool isSkipSelectionChanged;
        private string name;
        private string code;
        private string brandCode;
        private Chain chain;
        private bool isBrand;
        private bool isHighlighted;


        /// <summary>
        /// Builds a chain leaf with an empty Chains list. A null chain leaves Name, Code and
        /// BrandCode null instead of throwing.
        /// </summary>
        public HotelBrandAndChainNode(Chain chain)
        {
            Name = chain?.Name?.ToUpper();
            Code = chain?.Code;
            Chain = chain;
            IsBrand = false;
            BrandCode = chain?.BrandCode;
            Chains = new List<HotelBrandAndChainNode>();
        }

        /// <summary>
        /// Builds a brand node. Assigning Chains subscribes this node to each child's
        /// SelectionChanged, which is how changes in a child reach the brand.
        /// </summary>
        public HotelBrandAndChainNode(string brandCode, string brandName, List<HotelBrandAndChainNode> chainNodes)
        {
            Name = brandName?.ToUpper();
            Code = brandCode;
            IsBrand = true;
            Chains = chainNodes;
        }


        public event RoutedEventHandler SelectionChanged;

        public bool IsSelected
        {
            get => isSelected;

            set
            {
                // The early return needs both this node's flag and every child to match the value.
                // Example: a brand is false because one of its three chains is false; setting the
                // brand to false again still proceeds and clears the other two chains.
                if (isSelected == value &&
                    Chains.TrueForAll(ch => ch.IsSelected == value))
                {
                    return;
                }

                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                NotifyOfPropertyChange(() => IsAllChainsSelected);

                // While OnChainSelectionChanged is running, only this node's own flag and
                // notifications change. Nothing is pushed to the children, and the event is not
                // raised.
                if (isSkipSelectionChanged) return;

                // Children are updated before this node's event fires. Each child raises its own
                // SelectionChanged back into this node, where the skip flag keeps the handling
                // local.
                Chains.ForEach(ch => ch.IsSelected = isSelected);
                SelectionChanged?.Invoke(this, new RoutedEventArgs());
            }
        }

        public string Name
        {
            get { return name; }
            private set
            {
                if (string.Equals(name, value, StringComparison.Ordinal) == true)
                {
                    return;
                }

                name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public string Code
        {
            get { return code; }
            private set
            {
                if (string.Equals(code, value, StringComparison.Ordinal) == true)
                {
                    return;
                }

                code = value;
                NotifyOfPropertyChange(() => Code);
            }
        }

        public string BrandCode
        {
            get { return brandCode; }
            private set
            {
                if (string.Equals(brandCode, value, StringComparison.Ordinal) == true)
                {
                    return;
                }

                brandCode = value;
                NotifyOfPropertyChange(() => BrandCode);
            }
        }

        public Chain Chain
        {
            get { return chain; }
            private set
            {
                // Reference comparison: a different Chain instance holding equal data still counts
                // as a change.
                if (ReferenceEquals(chain, value))
                {
                    return;
                }
                chain = value;
                NotifyOfPropertyChange(() => Chain);
            }
        }


        public List<HotelBrandAndChainNode> Chains
        {
            get => chains;

            set
            {
                if (chains == value) return;

                chains = value;

                NotifyOfPropertyChange(() => IsAllChainsSelected);
                NotifyOfPropertyChange(() => Chains);

                // Each child in the new list gets this node's handler. A null list is accepted
                // here and subscribes nothing.
                Chains?.ForEach(ch => ch.SelectionChanged += OnChainSelectionChanged);
            }
        }

        public bool IsBrand
        {
            get { return isBrand; }
            set
            {
                if (Equals(isBrand, value))
                {
                    return;
                }
                isBrand = value;
                NotifyOfPropertyChange(() => IsBrand);
            }
        }

        public bool IsHighlighted
        {
            get { return isHighlighted; }
            set
            {
                if (Equals(isHighlighted, value))
                {
                    return;
                }
                isHighlighted = value;
                NotifyOfPropertyChange(() => IsHighlighted);
            }
        }

        /// <summary>
        /// An empty list gives true, because TrueForAll over no items is true, so every chain leaf
        /// reports true.
        /// </summary>
        public bool IsAllChainsSelected
        {
            get
            {
                return Chains.TrueForAll(ch => ch.IsSelected);
            }
        }


        /// <summary>
        /// Recomputes the brand's flag from its children. Example: chains A, B and C are all
        /// selected and B is cleared. The all-selected check fails, B is false and an unselected
        /// chain exists, so the brand becomes false. Re-selecting B makes all three true, and the
        /// brand becomes true.
        /// </summary>
        private void OnChainSelectionChanged(object sender, RoutedEventArgs args)
        {
            var changedChain = sender as HotelBrandAndChainNode;
            if (changedChain == null) return;

            // Set before the assignments so the brand's setter updates only its own flag, skipping
            // the push-down and the event.
            isSkipSelectionChanged = true;

            if (chains.TrueForAll(ch => ch.IsSelected) == true)
            {
                IsSelected = true;
            }

            if (changedChain.IsSelected == false)
            {
                if (chains.Exists(ch => ch.IsSelected == false) == true)
                {
                    IsSelected = false;
                }
            }

            // Cleared afterwards so that later direct changes to the brand propagate to its chains
            // again.
            isSkipSelectionChanged = false;
        }
    }
}
