/*
 * Switches a button's style between a modified and an unmodified settings image style, depending
 * on whether the rail leg in the button's DataContext has rail modifier values that differ from
 * the IRailModifiersModel resolved from PnrAssistContainer. OnAttached listens for DataContext
 * changes. When the new context is a RailLegModel, the behavior subscribes to its PropertyChanged,
 * stores it in currentRailLeg and re-evaluates the style. A later change of that leg's
 * RailModifiersModel property re-evaluates again. Each evaluation compares the values with
 * HaveAirModifiersChanged, then takes one of two styles from a resource dictionary that the
 * constructor loads.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using Autofac;
using Fenvato.Smartpanel.Interfaces.Models.Rail;
using Fenvato.Smartpanel.Models.Rail;
using Fenvato.GallaDor.Container;

#endregion

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Behaviors
{
    public class RailModifiersButtonBehavior : Behavior<Button>
    {
        /// <summary>
        /// Dictionary that has the styles for base button
        /// </summary>
        private readonly ResourceDictionary smartPanelPlusResourceDictionary;

        /// <summary>
        /// Starts as a new RailLegModel and is only ever replaced by a non-null one, so
        /// currentRailLeg is never null when HaveAirModifiersChanged reads it.
        /// </summary>
        private IRailLegModel currentRailLeg;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public RailModifiersButtonBehavior()
        {
            currentRailLeg = new RailLegModel();

            // Loaded once per behavior instance from another assembly's pack URI; both style keys
            // used in CheckRailModifiersChanges are looked up in this dictionary.
            smartPanelPlusResourceDictionary = new ResourceDictionary
                                                   {
                                                       Source =
                                                           new Uri(@"pack://application:,,,/0098.00.Smartpanel.Core;component/Styles/PrimaryStyle.xaml",
                                                                   UriKind.Absolute)
                                                   };
        }

        /// <summary>
        ///   Called when the behavior is attached against an AssociatedObject.
        /// </summary>
        protected override void OnAttached()
        {
            // The button keeps its own style until a RailLegModel arrives as its DataContext,
            // because the first evaluation happens in OnDataContextChanged.
            AssociatedObject.DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.Property.Equals(FrameworkElement.DataContextProperty))
            {
                // The cast is to the concrete RailLegModel, so any other context, including null,
                // is ignored and currentRailLeg and the button's style stay as they were.
                var oldModel = e.NewValue as RailLegModel;
                if (oldModel != null)
                {
                    // Subscribing before the first check means later replacements of this leg's
                    // RailModifiersModel restyle the button too.
                    oldModel.PropertyChanged += OnPropertyChanged;
                    this.currentRailLeg = oldModel;

                    // Evaluates at once so the style matches the new leg without waiting for a
                    // property change.
                    this.CheckRailModifiersChanges();
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the whole RailModifiersModel property on the leg triggers a
            // re-check; the only subscription is to the leg's own PropertyChanged.
            if (e.PropertyName.Equals("RailModifiersModel"))
            {
                this.CheckRailModifiersChanges();
            }
        }

        /// <summary>
        /// Check if rail modifiers values has changed, if so then set a specific style
        /// </summary>
        private void CheckRailModifiersChanges()
        {
            var railModifiersHasChanged = this.HaveAirModifiersChanged();

            // The modified style is applied when any compared value differs; otherwise the normal
            // settings style is applied.
            AssociatedObject.Style = railModifiersHasChanged
                                         ? (Style)smartPanelPlusResourceDictionary["SettingsModifiedImageButtonStyle"]
                                             : (Style)smartPanelPlusResourceDictionary["SettingsImageButtonStyle"];
        }

        /// <summary>
        /// Compare if rail modifiers have changed
        /// </summary>
        /// <returns>True when some value has changed, false othrwise</returns>
        private bool HaveAirModifiersChanged()
        {
            // Resolved on every evaluation, so the comparison uses whatever instance the container
            // hands out at that moment.
            var railModifiersFromContainer = PnrAssistContainer.Instance.Resolve<IRailModifiersModel>();
            var railModifiersModel = this.currentRailLeg.RailModifiersModel;
            // Each check below runs only while no difference has been found, so the first
            // difference decides the result. A null RailModifiersModel skips every check and
            // returns false.
            var railModifiersChanged = false;

            // SingleVia, and DoubleVia below, count as unchanged when either side is null; they
            // are compared only when both sides have a value.
            if (railModifiersModel != null
                && !railModifiersChanged
                && railModifiersModel.SingleVia != null
                && railModifiersFromContainer.SingleVia != null)
            {
                railModifiersChanged = !railModifiersModel.SingleVia.Equals(railModifiersFromContainer.SingleVia);
            }

            if (railModifiersModel != null
                && !railModifiersChanged
                && railModifiersModel.DoubleVia != null
                && railModifiersFromContainer.DoubleVia != null)
            {
                railModifiersChanged = !railModifiersModel.DoubleVia.Equals(railModifiersFromContainer.DoubleVia);
            }

            // The remaining five properties are compared with Equals and no null check. For
            // example, if both via objects are equal and IsSingleVia differs, the result is true
            // and the four later checks are skipped.
            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.IsSingleVia;
                var containerValue = railModifiersFromContainer.IsSingleVia;

                railModifiersChanged = !railModifiersModel.IsSingleVia.Equals(railModifiersFromContainer.IsSingleVia);
            }

            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.IsDoubleVia;
                var containerValue = railModifiersFromContainer.IsDoubleVia;

                railModifiersChanged = !railModifiersModel.IsDoubleVia.Equals(railModifiersFromContainer.IsDoubleVia);
            }

            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.MaximunConnectionsCode;
                var containerValue = railModifiersFromContainer.MaximunConnectionsCode;

                railModifiersChanged = !railModifiersModel.MaximunConnectionsCode.Equals(railModifiersFromContainer.MaximunConnectionsCode);
            }

            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.IsConnectionsSelected;
                var containerValue = railModifiersFromContainer.IsConnectionsSelected;

                railModifiersChanged = !railModifiersModel.IsConnectionsSelected.Equals(railModifiersFromContainer.IsConnectionsSelected);
            }

            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.FlexibilityCode;
                var containerValue = railModifiersFromContainer.FlexibilityCode;

                railModifiersChanged = !railModifiersModel.FlexibilityCode.Equals(railModifiersFromContainer.FlexibilityCode);
            }

            if (railModifiersModel != null && !railModifiersChanged)
            {
                var modelValue = railModifiersModel.IsFlexibilitySelected;
                var containerValue = railModifiersFromContainer.IsFlexibilitySelected;

                railModifiersChanged = !railModifiersModel.IsFlexibilitySelected.Equals(railModifiersFromContainer.IsFlexibilitySelected);
            }

            // False when all compared values match or the leg has no RailModifiersModel.
            return railModifiersChanged;
        }
    }
}
