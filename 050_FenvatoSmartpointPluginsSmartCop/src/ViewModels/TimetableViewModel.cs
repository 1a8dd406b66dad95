/*
 * Loads timetable rows by sending the user's last terminal entry with an MD command through the
 * current terminal connection and parsing the returned pages. The constructor does all the
 * loading; afterwards SelectAll toggles row flags and Copy puts the grid's HTML and text on the
 * clipboard. RadGrid must be assigned by the view before copying. Failures are logged instead of
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Controls;
using Fenvato.Logging;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    public class TimeTableViewModel : MvvmHelper.ViewModels.ViewModelBase
    {
        private MvvmHelper.RelayCommand _copyCommand;
        private ObservableCollection<TimeTable> _timetables;
        private bool _isEnabled;

        #region Commands

        /// <summary>
        /// Created lazily once and then reused.
        /// </summary>
        public MvvmHelper.RelayCommand Copy => _copyCommand ?? (_copyCommand = new MvvmHelper.RelayCommand(OnCopyClicked));

        #endregion

        public ObservableCollection<TimeTable> Timetables
        {
            get { return _timetables; }
            set
            {
                _timetables = value;
                OnPropertyChanged("Timetables");
            }
        }

        public RadGridView RadGrid { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// A null or empty entry leaves an empty list and IsEnabled at its default of false.
        /// Exceptions from the terminal or the parser are logged, leaving whatever rows were added
        /// before the failure.
        /// </summary>
        public TimeTableViewModel(string lastEntry)
        {
            try
            {
                Timetables = new ObservableCollection<TimeTable>();

                if (string.IsNullOrEmpty(lastEntry)) return;

                var allPages = GetAllPages(lastEntry);

                if (allPages != null)
                {
                    var tableParser = new TimeTableParser();
                    // Rows are parsed using the GDS reported by MyHelper. The view is enabled only
                    // when at least one row was parsed.
                    tableParser.Parse(allPages, MyHelper.GetGDS()).ToList().ForEach(Timetables.Add);
                    IsEnabled = Timetables.Count > 0;
                    OnPropertyChanged("Timetables");
                }
                else
                {
                    IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        public void CopyData()
        {
            try
            {
                // Uses the Availability action type and sets no CssStyle, unlike the shopping
                // copy.
                var htmlHelper = new HtmlHelper
                {
                    ActionType = ActionType.Availability
                };
                var text = htmlHelper.GetHtml(RadGrid);
                var data = htmlHelper.GetString(RadGrid);

                ClipboardHelper.CopyToClipboard(text, data);

                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_TIME_TABLE_COPY,
                    TraceCustomEvent.EventType.Success,
                    NonLocalizableResource.EVENT_NAME_TIME_TABLE_COPY,
                    NonLocalizableResource.EVENT_NAME_SOURCE,
                    NonLocalizableResource.EVENT_NAME_CLICKED);

                UIHelper.Instance.ShowMessageBox(Resources.DATA_COPID_TO_CLIPBOARD);
            }
            catch (Exception ex)
            {
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// Does nothing, and raises no notification, when there are no rows.
        /// </summary>
        public void SelectAll(bool state)
        {
            if (Timetables != null && Timetables.Any())
            {
                foreach (var timeTable in Timetables)
                {
                    timeTable.IsSelected = state;
                }

                OnPropertyChanged("Timetables");
            }
        }

        /// <summary>
        /// Sends the entry with the MD command and passes ")&gt;" as an argument. Any response line
        /// containing ")&gt;" is dropped. A null or empty response yields an empty list, never
        /// null.
        /// </summary>
        private List<string> GetAllPages(string terminalEntry)
        {
            const string cmd = "MD";
            var communicationFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

            var allPages = new List<string>();
            var rsp = communicationFactory.SendTerminalCommand(terminalEntry, cmd, string.Empty, ")>", string.Empty, false);
            if (rsp != null && rsp.Count > 0)
            {
                allPages.AddRange(rsp.Where(s => !s.Contains(")>")));
            }

            return allPages;
        }

        private void OnCopyClicked(object obj)
        {
            CopyData();
        }
    }
}
