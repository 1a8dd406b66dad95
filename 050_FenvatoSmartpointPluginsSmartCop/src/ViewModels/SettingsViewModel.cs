/*
 * Backs the Global Settings tab by reading and writing the application's stored settings
 * (Properties.Settings.Default) directly, so most properties have no field of their own. Colour
 * properties are kept per layout, and the current Layout value decides whether the Layout1 or the
 * Layout2 set is read or written. Edits change only the in-memory settings; the Save command hands
 * them to SettingsHelper.SaveSettings. The date and time previews are recomputed from the current
 * format each time they are read.
 */
using System;
using System.Collections.Generic;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    public class SettingsViewModel : ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// Layout names offered for selection. They must match the "Layout1" literal that the
        /// colour properties compare against.
        /// </summary>
        private List<string> _layouts;

        private RelayCommand _saveCommand;
        #endregion Private Variables

        #region Public Variables
        /// <summary>
        /// Offers the two layout names, then reloads the stored settings so the bindings start from
        /// saved values.
        /// </summary>
        public SettingsViewModel()
        {
            List<string> layouts = new List<string>()
                {
                    "Layout1",
                    "Layout2"
                };
            this.Layouts = layouts;

            // Reload rereads the persisted values and discards in-memory edits that were not yet
            // saved, so each new settings view starts from the saved state.
            Properties.Settings.Default.Reload();
        }

        /// <summary>
        /// Date Format
        /// </summary>
        public string DateFormat
        {
            get
            {
                return Properties.Settings.Default.DateFormatString;

            }
            set
            {
                // Changes only the in-memory setting; it is persisted when Save runs.
                Properties.Settings.Default.DateFormatString = value;
            }
        }

        /// <summary>
        /// Time Format
        /// </summary>
        public string TimeFormat
        {
            get
            {
                return Properties.Settings.Default.TimeFormatString;

            }
            set
            {
                Properties.Settings.Default.TimeFormatString = value;
            }
        }

       

        /// <summary>
        /// Layout
        /// </summary>
        public List<string> Layouts
        {
            get
            {
                return _layouts;
            }
            set
            {
                _layouts = value;
                OnPropertyChanged("Layouts");
            }
        }

        /// <summary>
        /// Current Layout
        /// </summary>
        public string Layout
        {
            get
            {
                return Properties.Settings.Default.Layout;
            }
            // Raising the three colour properties as changed makes the bound colour fields switch
            // to the newly selected layout's values.
            set
            {
                Properties.Settings.Default.Layout = value;
                OnPropertyChanged("Layout");
                OnPropertyChanged("AlternateColor");
                OnPropertyChanged("BorderColor");
                OnPropertyChanged("HeaderColor");
            }
        }

        /// <summary>
        /// AlternateColor
        /// </summary>
        public string AlternateColor
        {
            // The value "Layout1" selects the Layout1 colour, and any other value selects Layout2.
            // Example: with Layout set to "Layout2", setting AlternateColor writes
            // Layout2_RowAlternateColour.
            get
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    return Properties.Settings.Default.Layout1_RowAlternateColour;
                else
                    return Properties.Settings.Default.Layout2_RowAlternateColour;
            }
            set
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    Properties.Settings.Default.Layout1_RowAlternateColour = value;
                else
                    Properties.Settings.Default.Layout2_RowAlternateColour = value;
            }
        }

        /// <summary>
        /// Border Color
        /// </summary>
        public string BorderColor
        {
            // Uses the same layout switch as AlternateColor, applied to the border colour pair.
            get
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    return Properties.Settings.Default.Layout1_BorderColor;
                else
                    return Properties.Settings.Default.Layout2_BorderColor;

            }
            set
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    Properties.Settings.Default.Layout1_BorderColor = value;
                else
                    Properties.Settings.Default.Layout2_BorderColor = value;
            }
        }
        /// <summary>
        /// Header Color
        /// </summary>
        public string HeaderColor
        {
            // Uses the same layout switch as AlternateColor, applied to the header colour pair.
            get
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    return Properties.Settings.Default.Layout1_HeaderColor;
                else
                    return Properties.Settings.Default.Layout2_HeaderColor;

            }
            set
            {
                if (Properties.Settings.Default.Layout == "Layout1")
                    Properties.Settings.Default.Layout1_HeaderColor = value;
                else
                    Properties.Settings.Default.Layout2_HeaderColor = value;
            }
        }

        /// <summary>
        /// Show Grid Header
        /// </summary>
        public bool ShowGridHeader
        {
            get
            {
                return Properties.Settings.Default.ShowGridHeader;
            }
            set
            {
                Properties.Settings.Default.ShowGridHeader = value;
            }
        }

        /// <summary>
        /// Date Preview
        /// </summary>
        public string DatePreview
        {
            // Returns an empty string when no format is set. Returns "Invalid" when formatting the
            // current time with this format throws, as DateTime.ToString does for a format it
            // rejects. Example: the format "yyyy" gives the current four-digit year.
            get
            {
                string datePreview = string.Empty;
                if (!string.IsNullOrEmpty(DateFormat))
                {
                    try
                    {
                        datePreview = DateTime.Now.ToString(DateFormat);
                    }
                    catch (Exception )
                    {
                        datePreview = "Invalid";
                    }
                }
                return datePreview;
            }
        }
        /// <summary>
        /// Follows the same rules as DatePreview, applied to TimeFormat. For example, "HH:mm" gives
        /// the current hour and minute in 24-hour form.
        /// </summary>
        public string TimePreview
        {
            get
            {
                string timePreview = string.Empty;
                if (!string.IsNullOrEmpty(TimeFormat))
                {
                    try
                    {
                        timePreview = DateTime.Now.ToString(TimeFormat);
                    }
                    catch
                    {
                        timePreview = "Invalid";
                    }
                }
                return timePreview;
            }
        }

        /// <summary>
        /// Include Timestamp
        /// </summary>
        public bool IncludeTimeStamp
        {
            get
            {
                return Properties.Settings.Default.IncludeTimeStamp;
            }
            set
            {
                Properties.Settings.Default.IncludeTimeStamp = value;
            }

        }

        /// <summary>
        /// Timestamp  Location
        /// </summary>
        public string TimeStampLocation
        {
            get
            {
                return Properties.Settings.Default.TimeStampLocation;
            }
            set
            {
                Properties.Settings.Default.TimeStampLocation = value;
            }
        }

        /// <summary>
        /// Timestamp Format
        /// </summary>
        public string TimestampFormat
        {
            get
            {
                return Properties.Settings.Default.TimeStampFormat;
            }
            set
            {
                Properties.Settings.Default.TimeStampFormat = value;
            }
        }

        /// <summary>
        /// Timestamp Values 
        /// </summary>
        public List<Item> TimeStampValues
        {
            // A new list is built on each read. Value holds the lower-case form and Text the
            // display label.
            get
            {
                return new List<Item>()
                {
                    new Item(){Text = "Bottom" , Value ="bottom"},
                    new Item(){Text = "Top" , Value ="top"}
                };

            }
        }

        /// <summary>
        /// Disclaimer 
        /// </summary>
        public string Disclaimer
        {
            get
            {
                return Properties.Settings.Default.Disclaimer;
            }
            set
            {
                Properties.Settings.Default.Disclaimer = value;
            }
        }


        #endregion Public Variables


        /// <summary>
        /// Configs Save Command
        /// </summary>
        public RelayCommand Save
        {
            get
            {
                // Created on first read and reused afterwards.
                return _saveCommand ?? (_saveCommand = new RelayCommand(OnSaveClicked));
            }
        }

        /// <summary>
        /// Save Configuration
        /// </summary>
        private void OnSaveClicked(object obj)
        {
            // Writes the in-memory settings out through SettingsHelper. Until this runs, edits
            // last only until the next Reload.
            SettingsHelper.SaveSettings();
        }
    }
}
