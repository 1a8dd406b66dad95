/*
 * Map pin for an itinerary point, styled from the shared pushpin resource dictionary, positioned
 * from the point's coordinates and showing its description as tooltip.
 */
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Windows;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Map
{
    public class RoutePointPushpin : Pushpin
    {
        /// <summary>
        /// Protected so the start and end subclasses can replace the style from the same
        /// dictionary.
        /// </summary>
        protected static readonly ResourceDictionary ResourceDictionary = new ResourceDictionary
        {
            Source = new Uri("/Fenvato.Controls;component/Resources/Styles/PushpinStyles.xaml", UriKind.RelativeOrAbsolute),
        };

        public RoutePointPushpin(ItineraryPoint model)
        {
            Style = ResourceDictionary["ItineraryPointStyle"] as System.Windows.Style;
            DataContext = model;
            if (model?.Coordinates != null)
            {
                Location = new Location(model.Coordinates.Latitude, model.Coordinates.Longitude);
            }

            ToolTip = model.Description;
        }
    }
}
