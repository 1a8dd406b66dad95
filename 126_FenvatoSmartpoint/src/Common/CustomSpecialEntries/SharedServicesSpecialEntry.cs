/*
 * Either changes the shared services switches held in application settings or reports their
 * current state, depending on the Switch value chosen at construction, then prints the result in
 * the current pane. Changes are saved and reloaded before the current PNR, if there is one,
 * re-checks its cart visibility, so the cart reflects the new switches at once. ShowStatus only
 * reads the settings; it neither saves them nor touches the PNR.
 */
using System.Text;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class SharedServicesSpecialEntry : ISpecialEntry
    {
        /// <summary>
        /// Each of the six per-feature options flips one setting, while AllOn and AllOff also set
        /// the global UseSharedServices flag along with all three feature flags.
        /// </summary>
        public enum Switch { AllOn, AllOff, FareShopOn, FareShopOff, AncillariesOn, AncillariesOff, PaidSeatingOn, PaidSeatingOff, ShowStatus };
        private Switch switchOption;
        public SharedServicesSpecialEntry(Switch switchOption)
        {
            this.switchOption = switchOption;
        }
        public bool Execute()
        {
            string msg = string.Empty;
            // ShowStatus is handled separately, so the switch below deals only with the eight
            // changing options; for a value outside the enum, msg stays empty.
            if (switchOption != Switch.ShowStatus)
            {
                switch (switchOption)
                {
                    case Switch.FareShopOn:
                        // A per-feature on option sets only its own flag and leaves
                        // UseSharedServices as it is, so the global flag can be off while a
                        // feature flag is on.
                        Settings.Default.UseSharedServicesForFareShop = true;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesFareShopOn;
                        break;
                    case Switch.FareShopOff:
                        Settings.Default.UseSharedServicesForFareShop = false;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesFareShopOff;
                        break;
                    case Switch.PaidSeatingOn:
                        Settings.Default.UseSharedServicesForSeating = true;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesSeatingOn;
                        break;
                    case Switch.PaidSeatingOff:
                        Settings.Default.UseSharedServicesForSeating = false;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesSeatingOff;
                        break;
                    case Switch.AncillariesOn:
                        Settings.Default.UseSharedServicesForAncillaries = true;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAncillariesOn;
                        break;
                    case Switch.AncillariesOff:
                        Settings.Default.UseSharedServicesForAncillaries = false;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAncillariesOff;
                        break;
                    case Switch.AllOn:
                        // The global flag is set first, then the three feature flags, so after
                        // AllOn every switch reads true.
                        Settings.Default.UseSharedServices = true;
                        Settings.Default.UseSharedServicesForFareShop = true;
                        Settings.Default.UseSharedServicesForSeating = true;
                        Settings.Default.UseSharedServicesForAncillaries = true;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAllOn;
                        break;
                    case Switch.AllOff:
                        Settings.Default.UseSharedServices = false;
                        Settings.Default.UseSharedServicesForFareShop = false;
                        Settings.Default.UseSharedServicesForSeating = false;
                        Settings.Default.UseSharedServicesForAncillaries = false;
                        msg = DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAllOff;
                        break;
                }
                // Save writes the changed values to the settings store and Reload reads them back,
                // so later reads see the stored values.
                Settings.Default.Save();
                Settings.Default.Reload();
                // The cart check runs only when there is a current PNR, and only after the save,
                // so it reads the updated switches.
                if (PnrHelper.Instance.Core.CurrentPnr != null)
                {
                    PnrHelper.Instance.Core.CurrentPnr.CheckCartVisibility();
                }
            }
            else
            {
                var stringBuilder = new StringBuilder();
                // Each status line shows one of the two ConfigExtensions labels; for example, with
                // UseSharedServices true and the fare shop flag false, the first line shows the on
                // label and the second the off label.
                stringBuilder.AppendLine(string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesGlobalSwitch, Settings.Default.UseSharedServices ? ConfigExtensions.SharedServicesUsageOnLabel : ConfigExtensions.SharedServicesUsageOffLabel));
                stringBuilder.AppendLine(string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesFareShopSwitch, Settings.Default.UseSharedServicesForFareShop ? ConfigExtensions.SharedServicesUsageOnLabel : ConfigExtensions.SharedServicesUsageOffLabel));
                stringBuilder.AppendLine(string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesSeatingSwitch, Settings.Default.UseSharedServicesForSeating ? ConfigExtensions.SharedServicesUsageOnLabel : ConfigExtensions.SharedServicesUsageOffLabel));
                stringBuilder.AppendLine(string.Format(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAncillariesSwitch, Settings.Default.UseSharedServicesForAncillaries ? ConfigExtensions.SharedServicesUsageOnLabel : ConfigExtensions.SharedServicesUsageOffLabel));
                msg = stringBuilder.ToString();
            }

            // Both paths end here; the message goes to UIHelper's current pane, because this entry
            // holds no pane of its own.
            UIHelper.Instance.ShowMessageInTerminal(msg, UIHelper.Instance.CurrentTEControl);

            return true;
        }
    }
}
