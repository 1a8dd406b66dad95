/*
 * Fills in the origin of an air leg when its From text box is left empty. On LostFocus, if the
 * box's DataContext is an IAirLegModel, its From is set to a default city code read from the
 * connection of UIHelper's current control.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpanel.Core.Behaviours
{
    public class FromTextBoxBehavior:Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.LostFocus += OnLostFocus;
        }

        private string GetDefaultCityFromPcc()
        {
            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            // The agency's AAAandAATInformation TimeCity is used when that information exists.
            // Otherwise the connection's default availability origin city code is used, and a null
            // result comes back as an empty string.
            string timeCode = connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation != null
                                  ? connection.HostUserSettings.CurrentAgencyInformation.AAAandAATInformation.TimeCity
                                  : connection.HostUserSettings.DefaultAvailabilityOriginCity.Code;

            return timeCode ?? string.Empty;
        }

        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender != null)
            {
                var fromTb = sender as TextBox;
                if (fromTb != null && string.IsNullOrEmpty(fromTb.Text))
                {
                    var dataObj = fromTb.DataContext as IAirLegModel;
                    if (dataObj != null)
                    {
                        var def = GetDefaultCityFromPcc();
                        dataObj.From = def;
                    }
                }
            }
        }
    }
}
