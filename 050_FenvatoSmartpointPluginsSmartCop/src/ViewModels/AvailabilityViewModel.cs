/*
 * Turns one or two air availability screens (outbound and, optionally, inbound) into grid rows
 * that the user can select, filter and copy to the clipboard. The constructor calls ShowAvail,
 * which flattens each screen's lines through Transform and the three Add*Details helpers into
 * AirAvailModel rows and sets the tab headers and enabled flags. The view supplies RadGrid and
 * RadGridInbound, which CopyData reads when the Copy command fires. SelectedIndex, bound to the
 * tab control, decides which grid is copied.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Fenvato.Logging;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.AirAvailability.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using AirAvail = Fenvato.Smartpoint.Plugins.AirAvailability.AvailabilityScreen;
using AirSegment = Fenvato.TravelData.AirSegment;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    /// <summary>
    /// Holds the outbound and inbound row collections, their tab state and the copy command.
    /// </summary>
    public class AvailabilityViewModel : ViewModelBase
    {
        #region [ Properties ]

        private AirSegment currentSegment;
        private AirAvail vm;
        private AirAvail vmInbound;
        private RelayCommand _copyCommand;

        public RadGridView RadGrid { get; set; }

        public RadGridView RadGridInbound { get; set; }

        private ObservableCollection<AirAvailModel> _airAvailModels;

        private bool isEnabled;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        private bool isEnabledInbound;

        public bool IsEnabledInbound
        {
            get { return isEnabledInbound; }
            set
            {
                isEnabledInbound = value;
                OnPropertyChanged(nameof(IsEnabledInbound));
            }
        }

        private ObservableCollection<AirAvailModel> _airAvailModelsInbound;

        private AirAvilColumnSettings _settings;

        private Visibility _showInboundTabVisibility;

        public ObservableCollection<AirAvailModel> AirAvailModels
        {
            get { return _airAvailModels; }
            set
            {
                _airAvailModels = value;
                OnPropertyChanged(nameof(AirAvailModels));
            }
        }

        public ObservableCollection<AirAvailModel> AirAvailModelsInbound
        {
            get { return _airAvailModelsInbound; }
            set
            {
                _airAvailModelsInbound = value;
                OnPropertyChanged(nameof(AirAvailModelsInbound));
            }
        }

        public AirAvilColumnSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public Visibility ShowInboundTabVisibility
        {
            get { return _showInboundTabVisibility; }
            set
            {
                _showInboundTabVisibility = value;
                OnPropertyChanged(nameof(ShowInboundTabVisibility));
            }
        }

        /// <summary>
        /// Computed on every read and never announced through OnPropertyChanged. If at least one
        /// row has more than one segment, for example one row made of two legs, selected rows can
        /// expand to show their details; otherwise details stay collapsed.
        /// </summary>
        public GridViewRowDetailsVisibilityMode RowDetailsVisibility
        {
            get
            {
                // Direct flights never add to Segments, so only connecting rows can make this
                // true.
                var hasAnyConnection =
                    AirAvailModels.Any(airAvailModel => airAvailModel.Segments.Count > 1);
                return hasAnyConnection
                    ? GridViewRowDetailsVisibilityMode.VisibleWhenSelected
                    : GridViewRowDetailsVisibilityMode.Collapsed;
            }
        }

        public GridViewRowDetailsVisibilityMode RowDetailsVisibilityInbound
        {
            get
            {
                bool hasAnyConnection =
                    AirAvailModelsInbound.Any(airAvailModel => airAvailModel.Segments.Count > 1);
                return hasAnyConnection
                    ? GridViewRowDetailsVisibilityMode.VisibleWhenSelected
                    : GridViewRowDetailsVisibilityMode.Collapsed;
            }
        }

        private string _outboundTabHeader;

        public string OutboundTabHeader
        {
            get { return _outboundTabHeader; }
            set
            {
                _outboundTabHeader = value;
                OnPropertyChanged(nameof(OutboundTabHeader));
            }
        }

        private string _inboundTabHeader;

        public string InboundTabHeader
        {
            get { return _inboundTabHeader; }
            set
            {
                _inboundTabHeader = value;
                OnPropertyChanged(nameof(InboundTabHeader));
            }
        }

        private int _selectedIndex;

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged(nameof(SelectedIndex));
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Settings is assigned before ShowAvail because AddFlightDetails passes it to
        /// SetCodeShareInfo while the rows are built.
        /// </summary>
        public AvailabilityViewModel(AirAvail viewModel, AirAvail viewModlInbound)
        {
            vm = viewModel;
            vmInbound = viewModlInbound;
            Settings = new AirAvilColumnSettings();
            ShowAvail();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1508:AvoidDeadConditionalCode",
            Justification = "Reviewed. Suppression is OK here.")]
        private void ShowAvail()
        {
            try
            {
                // Both collections start empty, so the RowDetailsVisibility getters and SelectAll
                // still have a list to enumerate when a screen is null or Transform throws.
                AirAvailModels = new ObservableCollection<AirAvailModel>();
                AirAvailModelsInbound = new ObservableCollection<AirAvailModel>();
                // Outbound Availability
                if (vm != null)
                {
                    AirAvailModels = Transform(vm);
                    // When Transform yields no rows the header has no codes, and the inbound block
                    // still runs.
                    OutboundTabHeader =
                        $"{AirAvailModels.FirstOrDefault()?.OriginCode} - {AirAvailModels.FirstOrDefault()?.DestinationCode}";
                    IsEnabled = true;
                }
                else { IsEnabled = false; }

                // Inbound Availability
                if (vmInbound != null)
                {
                    AirAvailModelsInbound = Transform(vmInbound);

                    // With origin LHR and destination JFK on the first inbound row, the header
                    // reads "LHR - JFK".
                    InboundTabHeader =
                        $"{AirAvailModelsInbound.FirstOrDefault()?.OriginCode} - {AirAvailModelsInbound.FirstOrDefault()?.DestinationCode}";
                    IsEnabledInbound = true;
                    ShowInboundTabVisibility = Visibility.Visible;
                }
                else
                {
                    IsEnabledInbound = false;
                    ShowInboundTabVisibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the view still opens with whatever
                // state was set before the exception.
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// Walks the screen's lines in order and groups them into rows by their connection links. A
        /// segment with no links in either direction becomes a row of its own, and its Segments
        /// list stays empty. In a chain, the segment with only a forward link sets the origin and
        /// starts the list, middle segments are appended, and the segment with only a backward link
        /// sets the destination, appends itself and emits the row. For example, LHR to FRA followed
        /// by FRA to JFK gives one row, LHR to JFK, with two segments. A chain that never reaches
        /// its closing segment is not added.
        /// </summary>
        private ObservableCollection<AirAvailModel> Transform(AirAvail viewModel)
        {
            ObservableCollection<AirAvailModel> listAirAvailModels = new ObservableCollection<AirAvailModel>();
            // This model is filled across loop passes, so a new instance is created each time a
            // row is emitted.
            AirAvailModel airAvailModel = new AirAvailModel();
            foreach (var spanAirSegmentViewModel in viewModel.Lines)
            {
                AirSegment segment = spanAirSegmentViewModel.Value.Segment;

                if (segment.ConnectingFromSegment == null && segment.ConnectingToSegment == null)
                {
                    AddOriginDetails(airAvailModel, segment);
                    AddDestinationDetails(airAvailModel, segment);
                    AddFlightDetails(airAvailModel, segment);
                    listAirAvailModels.Add(airAvailModel);
                    airAvailModel = new AirAvailModel();
                }
                else
                {
                    if (segment.ConnectingFromSegment == null && segment.ConnectingToSegment != null)
                    {
                        AddOriginDetails(airAvailModel, segment);
                        airAvailModel.Segments.Add(MyHelper.ConvertToSegment(segment));
                    }

                    if (segment.ConnectingFromSegment != null && segment.ConnectingToSegment == null)
                    {
                        AddDestinationDetails(airAvailModel, segment);
                        airAvailModel.Segments.Add(MyHelper.ConvertToSegment(segment));
                        listAirAvailModels.Add(airAvailModel);
                        airAvailModel = new AirAvailModel();
                    }

                    if (segment.ConnectingFromSegment != null && segment.ConnectingToSegment != null)
                    {
                        airAvailModel.Segments.Add(MyHelper.ConvertToSegment(segment));
                    }

                    AddFlightDetails(airAvailModel, segment);
                }
            }

            return listAirAvailModels;
        }

        /// <summary>
        /// Copies the grid of the selected tab (outbound or inbound)
        /// </summary>
        private void OnCopyClicked(object obj)
        {
            // Tab index 0 copies the outbound grid. Any other index copies the inbound grid.
            CopyData(SelectedIndex == 0 ? false: true);
        }

        public RelayCommand Copy => _copyCommand ??
                                    (_copyCommand = new RelayCommand(OnCopyClicked));

        private void AddOriginDetails(AirAvailModel model, AirSegment segment)
        {
            model.OriginCode = segment.Origin.Code;
            model.OriginName = segment.Origin.Name;
            // Date and time text use the formats from SettingsHelper, so the copied table matches
            // the user's display settings.
            model.DepartureDate = segment.StartDateTime.ToString(SettingsHelper.DateFormat);
            model.DepartureTime = segment.StartDateTime.ToString(SettingsHelper.TimeFormat);
        }

        private void AddDestinationDetails(AirAvailModel model, AirSegment segment)
        {
            model.DestinationCode = segment.Destination.Code;
            model.DestinationName = segment.Destination.Name;
            model.ArrivalDate = segment.EndDateTime.ToString(SettingsHelper.DateFormat);
            model.ArrivalTime = segment.EndDateTime.ToString(SettingsHelper.TimeFormat);
        }

        private void AddFlightDetails(AirAvailModel model, AirSegment segment)
        {
            model.CarrierCode = segment.Carrier.Code;
            model.CarrierName = segment.Carrier.Name;
            // An empty string stands in for an aircraft type when the segment has no equipment.
            model.AircraftType = segment.EquipmentType == null ? "" : segment.EquipmentType.Code;
            model.FlightNumber = segment.FlightNumber.ToString();
            model.Id = segment.Id.ToString();
            MyHelper.SetCodeShareInfo(model, segment, Settings);
        }

        /// <summary>
        /// Prepares HTML data table about availability
        /// </summary>
        public void CopyData(bool isInbound)
        {
            try
            {
                // The availability style sheet and action type are set here so that HtmlHelper
                // formats the table as availability data.
                HtmlHelper htmlHelper = new HtmlHelper
                {
                    CssStyle = Resources.CssStyle2,
                    ActionType = ActionType.Availability
                };
                RadGridView radGridSelect = isInbound ? RadGridInbound : RadGrid;
                string html = htmlHelper.GetHtml(radGridSelect);
                string str = htmlHelper.GetString(radGridSelect);
                ClipboardHelper.CopyToClipboard(html, str);
                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_AVAILABILITY_COPY, TraceCustomEvent.EventType.UI,
                NonLocalizableResource.EVENT_NAME_AVAILABILITY_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                        NonLocalizableResource.EVENT_NAME_CLICKED);
                UIHelper.Instance.ShowMessageBox(Resources.DATA_COPID_TO_CLIPBOARD);
            }
            catch (Exception ex)
            {
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// To Select All in availability datatable
        /// </summary>
        public void SelectAll(bool state, bool isInbound = false)
        {
            if (isInbound)
            {
                foreach (AirAvailModel item in AirAvailModelsInbound)
                {
                    item.IsSelected = state;
                } OnPropertyChanged("AirAvailModelsInbound");
            }
            else
            {
                foreach (AirAvailModel item in AirAvailModels)
                {
                    item.IsSelected = state;
                } OnPropertyChanged("AirAvailModels");
            }            
        }

        /// <summary>
        /// Makes the selection match a filter result on the outbound rows. All outbound rows are
        /// cleared first, then the first row equal to each filtered item is selected. A null or
        /// empty filter result leaves the current selection unchanged. Filtered items with no equal
        /// row are skipped.
        /// </summary>
        public void OnFilterClicked(ObservableCollection<AirAvailModel> filteredItems)
        {
            if (filteredItems != null && filteredItems.Any())
            {
                // Only the outbound collection is cleared, because isInbound keeps its default
                // value of false here.
                SelectAll(false);
                foreach (AirAvailModel item in filteredItems)
                {
                    IEnumerable<AirAvailModel> MyItems = AirAvailModels.Where(s => s.Equals(item));
                    if (MyItems.Any())
                        MyItems.First().IsSelected = true;
                } OnPropertyChanged("AirAvailModels");
            }
        }
        #endregion
    }
}
