namespace Fenvato.Smartpoint.Properties
{
    /// <summary>
    /// The program's settings the smart panel (its models and plug-in) reads; those it changes are kept per user.
    /// </summary>
    public sealed partial class Settings
    {
        /// <summary>
        /// Whether the smart panel reloads its tabs from each booking the program displays.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool SmartPanelAutoRefresh
        {
            get { return ((bool)(this["SmartPanelAutoRefresh"])); }
            set { this["SmartPanelAutoRefresh"] = value; }
        }

        /// <summary>
        /// The share (percent) of the booking viewer's height the embedded smart panel takes;
        /// zero or less when it is collapsed.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double CurrentHeightPercentage
        {
            get { return ((double)(this["CurrentHeightPercentage"])); }
        }

        /// <summary>
        /// Which columns the smart panel's air search shows: nine "|"-separated flags (expand
        /// destination, expand origin, time of day, class, direct, include/exclude carriers,
        /// carriers, first and second connection).
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True|True|True|True|True|False|True|False|False")]
        public string SmartpanelColumnVisibility
        {
            get { return ((string)(this["SmartpanelColumnVisibility"])); }
            set { this["SmartpanelColumnVisibility"] = value; }
        }
    }
}
