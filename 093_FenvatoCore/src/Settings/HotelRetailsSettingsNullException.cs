using System;

namespace Fenvato.Core.Settings
{
    /// <summary>
    /// Class for HotelRetail settings Null exceptions
    /// </summary>
    public class HotelRetailsSettingsNullException : Exception
    {
        /// <summary>
        /// Thrown inside the background load in SettingsManager.Init when the backend returns no
        /// settings.
        /// </summary>
        private const string ExceptionMessage = "Hotel Retail Settings were not init correctly";

        /// <summary>
        /// Initializes a new instance of the <see cref="HotelRetailsSettingsNullException"/> class.
        /// </summary>
        public HotelRetailsSettingsNullException()
            : base(ExceptionMessage)
        {
        }
    }
}
