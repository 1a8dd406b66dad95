/*
 * Base for the hotel map pins: it styles each pin from a shared pushpin resource dictionary, keeps
 * the model as DataContext along with its hotel id, and places the pin only when both coordinates
 * are present.
 */
using Microsoft.Maps.MapControl.WPF;
using System;
using System.Windows;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Map
{
    public abstract class CustomPushpinBase : Pushpin
    {
        private static readonly ResourceDictionary ResourceDictionary = new ResourceDictionary
        {
            Source = new Uri("/Fenvato.Controls;component/Resources/Styles/PushpinStyles.xaml", UriKind.RelativeOrAbsolute)
        };

        protected CustomPushpinBase(HotelInfoDisplayModel model, Uri imageSource)
        {
            ImageSource = imageSource;
            Style = ResourceDictionary["HotelPushpinStyle"] as Style;
            PushpinHotelId = model.HotelId;

            DataContext = model;
            // When either coordinate is missing, Location is not assigned here.
            if (model.Location.Latitude.HasValue && model.Location.Longitude.HasValue)
            {
                Location = new Location(model.Location.Latitude.Value, model.Location.Longitude.Value);
            }
        }

        public string PushpinHotelId { get; set; }
        public Uri ImageSource { get; private set; }
    }
}
