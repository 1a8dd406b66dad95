using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using Fenvato.Smartpanel.Interfaces.Models.Rail;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Rail.Converters
{
    /// <summary>
    /// Formats a station for display, showing only the station codes that belong to the selected
    /// vendor.
    /// </summary>
    public class RailStationToDescriptionConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert -> from an IRailStation to a string using a RailStation interface 
        /// and the available list of Station Codes for this RailStation.
        /// </summary>
        /// <param name="values">values[0] is an IRailStation and values[1] is a list of Station Codes</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType,
            object parameter, CultureInfo culture)
        {
            object result = null;

            // Exactly three values are required: the station, its code list and the vendor code.
            // Any other shape, or a wrong type in the first two, yields null.
            if (values != null && values.Count() == 3 && 
                values[0] is IRailStationModel && 
                values[1] is List<string>)
            {
                var railStation = values[0] as IRailStationModel;

                var stationCodes = values[1] as List<string>;

                var selectedVendorCode = string.Empty;
                if (values[2] is string && !string.IsNullOrWhiteSpace(values[2].ToString()))
                {
                    selectedVendorCode = values[2].ToString();
                }

                if (railStation != null)
                {

                    // With no vendor chosen every code is kept; otherwise only codes equal to it,
                    // ignoring case.
                    result = railStation.GetStationDescription(stationCodes.Where(v => string.IsNullOrWhiteSpace(selectedVendorCode) || v.Equals(selectedVendorCode,StringComparison.InvariantCultureIgnoreCase)).ToList());
                }
            }

            return result;
        }

        /// <summary>
        /// Convert -> Not implemented
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
