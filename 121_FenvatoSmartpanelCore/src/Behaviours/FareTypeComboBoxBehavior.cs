/*
 * Hides net-fare entries in a RadComboBox by adding a filter to its Items when attached and
 * removing that filter when detaching.
 */
using System;
using System.Windows.Controls;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;

using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class FareTypeComboBoxBehavior : Behavior<RadComboBox>
    {
        protected override void OnAttached()
        {
            var collectionObj = AssociatedObject.Items;

            collectionObj.Filter += NetFaresDisablingFilter;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            var collectionObj = AssociatedObject.Items;

            collectionObj.Filter -= NetFaresDisablingFilter;
        }

        private bool NetFaresDisablingFilter(object incomingValue)
        {
            var isProperFareType = true;
            // The setting is read on every filter pass. When net fares are not allowed, items of
            // type NetOnly or PublishedAndPrivateAndNet are dropped and all other fare types stay.
            // Each item must be an IFareTypeModel or the cast throws.
            if (!Core.Properties.Settings.Default.AllowNetFaresType)
            {
                var fareType = ((IFareTypeModel)incomingValue).FareType;
                isProperFareType = fareType != FareType.NetOnly && fareType != FareType.PublishedAndPrivateAndNet;
            }
            return isProperFareType;
        }
    }
}
