namespace Fenvato.Smartpanel.Core.Converters
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;

    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Elements Grid Heigth Converter
    /// </summary>
    /// <seealso cref="IMultiValueConverter" />
    public class ElementsGridHeigthConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        object IMultiValueConverter.Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double elementsRightGridHeigth = 0;

            // With null or fewer than five values the result falls to the 90 floor.
            if (values != null && values.Count() > 4)
            {
                double actualHeight = 0;
                // An unset binding is detected by its string form; the height then stays 0.
                if (!Convert.ToString(values[0]).Equals("{DependencyProperty.UnsetValue}", StringComparison.OrdinalIgnoreCase))
                {
                    actualHeight = double.IsNaN(Convert.ToDouble(values[0])) ? 0 : Convert.ToDouble(values[0]);
                }

                // A NaN height, as from a control not yet measured, counts as 0.
                double searchBarHeight = double.IsNaN(Convert.ToDouble(values[1])) ? 0 : Convert.ToDouble(values[1]);
                double buttonBarHeight = double.IsNaN(Convert.ToDouble(values[2])) ? 0 : Convert.ToDouble(values[2]);
                double cardPopulationModelHeight = double.IsNaN(Convert.ToDouble(values[3])) ? 0 : Convert.ToDouble(values[3]);

                // 400 is used when the main height binding is unset.
                var mainHeight = 400d;
                if (!Convert.ToString(values[4]).Equals("{DependencyProperty.UnsetValue}", StringComparison.OrdinalIgnoreCase))
                {
                    mainHeight = double.IsNaN(Convert.ToDouble(values[4])) ? 0 : Convert.ToDouble(values[4]);
                }

                // Example: main 600, search 40, buttons 50, card 100 gives 600 - 40 - 50 - 100 -
                // 150 = 260.
                elementsRightGridHeigth = mainHeight - searchBarHeight - buttonBarHeight - cardPopulationModelHeight - 150;
            }

            // Never below 90: main 400 with heights 60, 60 and 100 gives 30, raised to 90.
            elementsRightGridHeigth = elementsRightGridHeigth < 90 ? 90 : elementsRightGridHeigth;
            return elementsRightGridHeigth;
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">Cannot convert back</exception>
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // One-way only; the height is never written back to the sources.
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
