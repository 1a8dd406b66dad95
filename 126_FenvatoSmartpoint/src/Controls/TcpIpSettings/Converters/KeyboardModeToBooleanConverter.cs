/*
 * Maps a KeyboardModes value to the checked state of one radio button per mode. The binding
 * parameter names the button's mode, and Convert returns true only when the current mode matches
 * it. ConvertBack turns a checked button back into its mode.
 */
using System;
using System.Windows.Data;
using Fenvato.Smartpoint.Controls.TcpIpSettings.Models;


namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Converters
{
    /// <summary>
    /// Converter for the keyboard code page to a bool for binding.
    /// </summary>
    public class KeyboardModeToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            var result = false;
            var keyboardModeVal = (ConnectionConfigurationModel.KeyboardModes)value;
            // Example: mode ElsavanMapped with parameter "STANDARDWINDOWS" reaches the second
            // case, fails the comparison and returns false. A mode with no case also returns
            // false.
            switch (keyboardModeVal)
            {
                case ConnectionConfigurationModel.KeyboardModes.StandardWindows:
                    if (parameter.Equals("STANDARDWINDOWS"))
                    {
                        result = true;
                    }
                    break;
                case ConnectionConfigurationModel.KeyboardModes.ElsavanMapped:
                    if (parameter.Equals("ELSAVANMAPPED"))
                    {
                        result = true;
                    }
                    break;
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {

            if (value == null || parameter == null) 
                return null;
            
            //  Value is the checked state of the keyboard mode option
            var codeMode = (bool) value;
            var codeTag = parameter.ToString();

            // Only a checked button yields a mode, and the parameter strings must match the
            // Description texts on KeyboardModes.
            if (codeMode && parameter.Equals("STANDARDWINDOWS"))
            {
                return ConnectionConfigurationModel.KeyboardModes.StandardWindows;
            }
            else if (codeMode && parameter.Equals("ELSAVANMAPPED"))
            {
                return ConnectionConfigurationModel.KeyboardModes.ElsavanMapped;

            }
            // Unchecking a button, or passing an unknown parameter, gives null rather than a mode.
            return null;
        }
    }
}
