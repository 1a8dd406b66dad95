using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenvato.Common.Controls.AncillaryServices.Converters
{
    /// <summary>
    /// A converter to combine the ancillary name and the segment information to show the Ancillary name and associated Segment for Summary Screen
    /// </summary>
    public class SummaryAncillaryNameConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        /// <summary>
        /// Combines the given values
        /// </summary>
        /// <param name="values">An array of values the need to be combined. value[0] is 
        /// a bool that, when true, makes only the Ancillary Name be shown, value[1] is Anciliary Name, value[2] is Segment Name and value[3] is whether AncillaryName is changed or not</param>
        /// <param name="targetType">The type of binding target property</param>
        /// <param name="parameter">The converter parameter.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
        {
            // The length checks and type tests let shorter or partly unset value arrays work. A
            // missing or non-bool entry counts as false.
            bool isAssociation = values.Length > 0 && values[0] is bool && (bool)values[0];
            // A non-string name becomes null, and string.Format prints null as nothing.
            string name = values.Length > 1 ? values[1] as string : string.Empty;

            // Association rows show the bare name with no segment and no change marker.
            if (isAssociation)
                return name;

            string segment = values.Length > 2 ? values[2] as string : string.Empty;
            bool isChanged = values.Length > 3 && values[3] is bool && (bool)values[3];
            // Example: "Seat", "A-B", true gives "Seat - A-B *". With false the result keeps a
            // trailing space: "Seat - A-B ".
            return string.Format( "{0} - {1} {2}", name, segment, isChanged ? "*" : string.Empty );
        }

        /// <summary>
        /// Converts back the value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param><param name="targetTypes">The types to convert back to.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An empty array
        /// </returns>
        public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
        {
            // No source values are written back.
            return new object[] { };
        }
        #endregion
    }
}
