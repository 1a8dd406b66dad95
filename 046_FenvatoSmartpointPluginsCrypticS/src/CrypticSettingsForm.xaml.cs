/*
 * Loads three dropdowns from the UI helper's stored settings for one terminal window, and on save
 * checks the choices and writes them back. The constructor must set TerminalWindow before the
 * three load calls, because each of them reads that window's current values. Saving checks that
 * the primary and secondary languages differ, then that the secondary differs from the host's GDS
 * code, and only then stores the keyboard mapping, refreshes the launch button's text and hides
 * the host window. Cancel only hides the host window and stores nothing.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Helpers;
using System;
 
namespace Fenvato.Smartpoint.Plugins.CrypticSettings
{
    /// <summary>
    /// Interaction logic for CrypticSettingsForm.xaml
    /// </summary>
    public partial class CrypticSettingsForm : UserControl
    {
        public CrypticSettingsForm(SmartTerminalWindow window)
        {
            InitializeComponent();

            // Must be assigned before the Load methods below, which all query the UI helper with
            // this window.
            TerminalWindow = window;

            // Size comes from the XAML grid; the launching button copies this Width onto the
            // settings window and sizes the height to content.
            Width = GridContainer.Width;
            Height = GridContainer.Height;

            LoadPrimaryLanguages();
            LoadSecondaryLanguages();
            LoadKeyboardMappings();
        }

        /// <summary>
        /// Gets or sets the terminal window with which this form is associated.
        /// </summary>
        private SmartTerminalWindow TerminalWindow { get; set; } 
        /// <summary>
        /// Gets or sets the button control that launched this form.
        /// </summary>
        public CrypticSettingsButton LaunchButton { get; set; } 

        /// <summary>
        /// Initialize the dropdown of accepted primary languages.
        /// </summary>
        private void LoadPrimaryLanguages()
        {
            PrimaryLanguage.Items.Add(new KeyValuePair<string, string>("1G", "Elsavan"));
            PrimaryLanguage.Items.Add(new KeyValuePair<string, string>("1V", "Apollo"));

            string primaryLang = App.UIHelper.GetPrimaryCrypticLanguage(TerminalWindow);

            foreach (KeyValuePair<string, string> item in PrimaryLanguage.Items)
            {
                // Codes are compared case-insensitively, so a stored "1v" selects Apollo; if
                // nothing matches, no item is selected and Save leaves the primary language
                // unchanged.
                if (item.Key.Equals(primaryLang, StringComparison.OrdinalIgnoreCase))
                {
                    PrimaryLanguage.SelectedItem = item;
                }
            }
        }

        /// <summary>
        /// Initialize the dropdown of accepted secondary languages.
        /// </summary>
        private void LoadSecondaryLanguages()
        {
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>(String.Empty, "Not in use"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1G", "Elsavan"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1V", "Apollo"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1P", "Worldspan"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1A", "Amadeus"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1S", "Sabre"));
            SecondaryLanguage.Items.Add(new KeyValuePair<string, string>("1B", "Abacus"));

            string secondaryLang = App.UIHelper.GetSecondaryCrypticLanguage(TerminalWindow);
            foreach (KeyValuePair<string, string> item in SecondaryLanguage.Items)
            {
                if (item.Key.Equals(secondaryLang, StringComparison.OrdinalIgnoreCase))
                {
                    SecondaryLanguage.SelectedItem = item;
                }
            }
            // A stored code that matches none of the entries falls back to the first entry rather
            // than leaving the list blank.
            if (SecondaryLanguage.SelectedItem ==  null)
            {
                SecondaryLanguage.SelectedItem = SecondaryLanguage.Items[0]; // select the first item, not in use.
            }
        }

        /// <summary>
        /// Initialize the dropdown of accepted keyboard mappings.
        /// </summary>
        private void LoadKeyboardMappings()
        {
            // The null-keyed entry lets the user clear the mapping, because Save passes its null
            // key straight to SetKeyboardMapping.
            KeyboardMappingCombo.Items.Add(new KeyValuePair<KeyboardMapping, string>(null, "Not in use"));

            KeyboardMapping mapping = App.UIHelper.GetKeyboardMapping(TerminalWindow);
            foreach (KeyboardMapping km in CrypticSettings.GetApplicableKeyboardMappings(TerminalWindow))
            {
                var item = new KeyValuePair<KeyboardMapping, string>(km, km.Name);
                KeyboardMappingCombo.Items.Add(item);

                // If the active mapping is not among the applicable ones, nothing is selected
                // here, the combo falls back to "Not in use", and saving then clears the mapping.
                if (km == mapping)
                {
                    KeyboardMappingCombo.SelectedItem = item;
                }
            }
            if (KeyboardMappingCombo.SelectedItem == null)
            {
                KeyboardMappingCombo.SelectedItem = KeyboardMappingCombo.Items[0]; // select the first item, not in use.
            }
        }

        /// <summary>
        /// Save the settings and close the form.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string primaryLanguage = null;
            if (PrimaryLanguage.SelectedItem != null)
            {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)PrimaryLanguage.SelectedItem;
                primaryLanguage = item.Key;
            }

            string secondaryLanguage = null;
            if (SecondaryLanguage.SelectedItem != null)
            {
                KeyValuePair<string, string> item = (KeyValuePair<string, string>)SecondaryLanguage.SelectedItem;
                secondaryLanguage = item.Key;
            }

            // Check that the primary and secondary languages dont collide.
            if (primaryLanguage == secondaryLanguage)
            {
                string message = TranslationManager.Instance.Translate("PRIMARY_AND_SECONDARY_CRYPTIC_LANGUAGES_CANNOT_BE_THE_SAME").ToString(); 
                App.UIHelper.ShowMessageDialog(message);
                return;
            }

            // A null primary, meaning no entry was selected at load, keeps the stored value.
            if (primaryLanguage != null)
            {
                App.UIHelper.SetPrimaryCrypticLanguage(TerminalWindow, primaryLanguage);
            }

            // The secondary cryptic language must not be the same as the host connection.
            if (secondaryLanguage != null)
            {
                // This check runs after the primary language has already been stored, so a refusal
                // here keeps the new primary language but skips the secondary language and the
                // keyboard mapping.
                string hostCode = TerminalWindow.TEConfiguration.ConnectionType.Gds.ToCode();
                if (secondaryLanguage == hostCode)
                {
                    string message = TranslationManager.Instance.Translate("SECONDARY_CRYPTIC_LANGUAGE_CANNOT_BE_THE_SAME_AS_HOST_CONNECTION").ToString();
                    App.UIHelper.ShowMessageDialog(message);
                    return;
                }

                App.UIHelper.SetSecondaryCrypticLanguage(TerminalWindow, secondaryLanguage);
            }
            
            KeyboardMapping km = null;
            if (KeyboardMappingCombo.SelectedItem != null)
            {
                km = ((KeyValuePair<KeyboardMapping, string>)KeyboardMappingCombo.SelectedItem).Key;
            }
            // Always written, so choosing "Not in use" stores null and removes any active mapping.
            App.UIHelper.SetKeyboardMapping(TerminalWindow, km);

            // The button text is read back from the UI helper, so it shows the stored primary code
            // rather than the raw combo selection.
            LaunchButton.SetHostCode(App.UIHelper.GetPrimaryCrypticLanguage(TerminalWindow));

            App.UIHelper.SaveWindowLocations("");

            // Hide parent window. 
            SmartpointWindow parent = (SmartpointWindow)Parent;
            // Parent is the SmartpointWindow whose Content the launching button set to this form;
            // it is hidden, not closed, and the button closes it when a new settings window is
            // opened.
            parent.Topmost = false;
            parent.Hide(); 
        }

        /// <summary>
        /// Cancel changes and close the form.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written, and the dropdowns keep whatever the user changed until a new
            // form is created.
            SmartpointWindow parent = (SmartpointWindow)Parent;
            parent.Topmost = false;
            parent.Hide(); 
        }
    }
}
