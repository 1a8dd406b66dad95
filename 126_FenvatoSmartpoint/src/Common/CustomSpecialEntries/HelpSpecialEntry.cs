/*
 * Builds the special entry help as one multi-line string and shows it in the stored pane. Each
 * line is a fixed response string, appended in a fixed order: header, general entries, notes,
 * optional plugin usage lines, hide, info and error, the shared services lines, and the footer.
 * The plugin lines appear only while the IsPluginDisablerActive setting is true, so the listing
 * changes with that setting. After the text is shown, highlighting is applied to the pane's
 * document.
 */
using System.Text;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;


namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    class HelpSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public HelpSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            // AppendLine adds a newline after every string, so each template becomes its own line
            // and the finished text ends with a newline after the footer.
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHeader);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryExec);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryErrors);
            // The plugin entry line goes between the errors line and the connection selector line
            // only when the plugin disabler setting is on; when the setting is off, that slot is
            // simply absent.
            if (Settings.Default.IsPluginDisablerActive)
                strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePlugins);
            // The order of these AppendLine calls is the order in which the lines are printed, so
            // moving a call moves its line in the help.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListConnSelector);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginThis);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListConnections);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListAllConnections);
            // The debug line is followed by its on and off usage lines, and the GDS line by its
            // language and key mapping lines, which keeps each entry's variants together.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDebug);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDebugOnHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDebugOffHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryCopyLog);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryCopyLogConfig);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDS);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypLanguages);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypPrimaryLanguage);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypSecondaryLanguage);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryGDSCypKeyMapping);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryDeletePluginCache);
            // The four note lines always print, whatever the settings.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHelpNote1);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHelpNote2);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHelpNote3);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHelpNote4);
            // This second check of the same setting adds the detailed on and off usage lines for
            // both plugin entries after the notes. When the disabler is off, both its summary line
            // and these four lines are hidden.
            if (Settings.Default.IsPluginDisablerActive)
            {
                strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginsOnHelp);
                strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginsOffHelp);
                strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginThisOnHelp);
                strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryEnablePluginThisOffHelp);
            }
            // From here to the footer, every line is printed unconditionally.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryHide);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryInfo);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryError);
            // Ten shared services lines follow: a general line, then on and off pairs for all,
            // fare shop, seating and ancillaries, then status.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAllOnHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAllOffHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesFareShopOnHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesFareShopOffHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesSeatingOnHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesSeatingOffHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAncillariesOnHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesAncillariesOffHelp);
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntrySharedServicesStatusHelp);
            // The footer closes the text before it is shown.
            strBuilder.AppendLine(DesktopInstrumentation.ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryFooter);

            UIHelper.Instance.ShowMessageInTerminal(strBuilder.ToString(), teControl);
            // AutoHighlight is called after ShowMessageInTerminal, on the same pane's document, so
            // it runs once the help text is in place.
            UIHelper.Instance.AutoHighlight(teControl.TerminalRTB.Document);
            return true;
        }
    }
}
