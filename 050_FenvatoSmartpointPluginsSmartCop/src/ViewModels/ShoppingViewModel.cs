/*
 * Shows the flight options of a shopping screen as grid rows, tracks which rows are selected, and
 * copies the grid to the clipboard. The constructor stores the screen view model and calls
 * ShowAvail, which builds one AirAvailModel per entry of its OptionControls through Transform.
 * CopyData reads the RadGrid, so the view must assign RadGrid before Copy runs. SelectAll and
 * OnFilterClicked only change IsSelected flags and then raise a change notification for
 * AirAvailModels. Exceptions from loading or copying are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Fenvato.Logging;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.ViewModels;
using ShoppingSegmentHelper = Fenvato.Smartpoint.Plugins.FocalpointShopping.ShoppingSegment;
using ShoppingScreenViewModel = Fenvato.Smartpoint.Plugins.FocalpointShopping.ShoppingScreen;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Model;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{
    public class ShoppingViewModel : MvvmHelper.ViewModels.ViewModelBase
    {
        private MvvmHelper.RelayCommand _copyCommand;
        private bool _isEnabled;
        private ObservableCollection<AirAvailModel> _airAvailModels;
        private AirAvilColumnSettings _settings;
        private ShoppingScreenViewModel _vm;

        /// <summary>
        /// Read by CopyData to build both clipboard formats, so it must be assigned before copying.
        /// </summary>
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

        public ActionType ActionType { get; set; }

        public ObservableCollection<AirAvailModel> AirAvailModels
        {
            get { return _airAvailModels; }
            set
            {
                _airAvailModels = value;
                OnPropertyChanged("AirAvailModels");
            }
        }

        public AirAvilColumnSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                OnPropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Computed on every read from the current rows, and the shown code raises no change
        /// notification for it. For example, one option with three segments gives
        /// VisibleWhenSelected, while only single-segment options give Collapsed.
        /// </summary>
        public GridViewRowDetailsVisibilityMode RowDetailsVisibility
        {
            get
            {
                var isExpendable = AirAvailModels.Any(airAvailModel => airAvailModel.Segments.Count > 1) ||
                                   AirAvailModels.Any(a => a.InboundSegments.Count > 1);
                return isExpendable
                    ? GridViewRowDetailsVisibilityMode.VisibleWhenSelected
                    : GridViewRowDetailsVisibilityMode.Collapsed;
            }
        }

        /// <summary>
        /// Settings is created before ShowAvail runs because Transform passes it to
        /// SetCodeShareInfo for every row.
        /// </summary>
        public ShoppingViewModel(ShoppingScreenViewModel viewModel)
        {
            Settings = new AirAvilColumnSettings();
            _vm = viewModel;
            ShowAvail();
        }

        private void ShowAvail()
        {
            try
            {
                // Assigned an empty collection first, so AirAvailModels is never null afterwards,
                // even when _vm is null or Transform throws. RowDetailsVisibility and SelectAll
                // enumerate it without a null check.
                AirAvailModels = new ObservableCollection<AirAvailModel>();

                // A missing screen model leaves an empty grid and disables the view.
                if (_vm == null)
                {
                    IsEnabled = false;
                    return;
                }

                AirAvailModels = Transform(_vm);
                IsEnabled = true;
            }
            catch (Exception ex)
            {
                // After a failure, AirAvailModels stays empty and IsEnabled keeps its previous
                // value, which is false when called from the constructor.
                Helper.LogAppInsightException(ex, NonLocalizableResource.STATUS_FAILURE);
            }
        }

        /// <summary>
        /// Reads options from the _vm field rather than the parameter; the only caller passes _vm,
        /// so both refer to the same object.
        /// </summary>
        private ObservableCollection<AirAvailModel> Transform(ShoppingScreenViewModel viewModel)
        {
            var list = new ObservableCollection<AirAvailModel>();

            var options = _vm.OptionControls.Values;

            foreach (var item in options)
            {
                // Only the first segment fills the row's route, times, carrier, fare basis and Id.
                // First throws on an empty SegmentList, and ShowAvail's catch then discards every
                // row.
                var segment = item.SegmentList.First().Segment;
                // IsReturn counts segments with no ConnectingFromSegment, that is, segments that
                // start a journey. An outbound leg and a return leg that both start fresh give a
                // count of 2, so IsReturn is true. TotalPrice is the amount formatted with the
                // quote's decimal places, then a space, then the currency code.
                var model = new AirAvailModel
                {
                    OriginCode = segment.Origin.Code,
                    OriginName = segment.Origin.Name,
                    DestinationCode = segment.Destination.Code,
                    DestinationName = segment.Destination.Name,
                    DepartureDate = segment.StartDateTime.ToString(SettingsHelper.DateFormat),
                    DepartureTime = segment.StartDateTime.ToString(SettingsHelper.TimeFormat),
                    ArrivalDate = segment.EndDateTime.ToString(SettingsHelper.DateFormat),
                    ArrivalTime = segment.EndDateTime.ToString(SettingsHelper.TimeFormat),
                    CarrierCode = segment.Carrier.Code,
                    CarrierName = segment.Carrier.Name,
                    FlightNumber = segment.FlightNumber.ToString(),
                    AircraftType = segment.EquipmentType == null ? "" : segment.EquipmentType.Code,
                    TotalPrice =
                        $"{item.ShopOption.FareQuote.TotalFareAmount.ToCurrencyFormat(item.ShopOption.FareQuote.TotalFareDecimalPlaces)} {item.ShopOption.FareQuote.TotalFareCurrency}",
                    FareBasis = segment.FareBasis,
                    Id = segment.Id.ToString(),
                    IshShopping = true,
                    IsReturn = item.SegmentList.Count(x => x.Segment.ConnectingFromSegment == null) > 1
                };

                // Code-share details are taken from the first segment only and depend on the
                // shared Settings.
                MyHelper.SetCodeShareInfo(model, segment, Settings);

                // Multi-segment options list every segment, including the first, in Segments, and
                // each copies the option's total price. A single-segment option keeps Segments
                // empty, so RowDetailsVisibility does not count it as expandable.
                if (item.SegmentList.Count > 1)
                {
                    foreach (var segmentHelper in item.SegmentList)
                    {
                        var s = MyHelper.ConvertToSegment(segmentHelper.Segment);
                        s.TotalPrice = model.TotalPrice;
                        model.Segments.Add(s);
                    }
                }

                list.Add(model);
            }

            return list;
        }

        /// <summary>
        /// Walks the list with a 1-based index. Each segment with no ConnectingFromSegment is added
        /// to InboundSegments together with every segment after it, and connecting segments go to
        /// Segments. For example, [A starting, B connecting] gives InboundSegments A, B and
        /// Segments B.
        /// </summary>
        private void AddSegments(AirAvailModel parentModel, IEnumerable<ShoppingSegmentHelper> segmentList)
        {
            var index = 1;

            foreach (var segmentHelper in segmentList)
            {
                var segment = segmentHelper.Segment;

                if (segment.ConnectingFromSegment == null)
                {
                    parentModel.InboundSegments.Add(MyHelper.ConvertToSegment(segment));
                    foreach (var s in segmentList.Skip(index))
                    {
                        parentModel.InboundSegments.Add(MyHelper.ConvertToSegment(s.Segment));
                    }

                    ++index;
                    continue;
                }

                parentModel.Segments.Add(MyHelper.ConvertToSegment(segment));
                ++index;
            }
        }

        /// <summary>
        /// A null amount gives an empty string; otherwise the raw value and the currency code are
        /// joined by a space.
        /// </summary>
        private string GetTotalPrice(Fenvato.TravelData.Domain.Common.Amount option)
        {
            return option != null ? $"{option.Value} {option.CurrencyCode}" : "";
        }

        private void OnCopyClicked(object obj)
        {
            CopyData();
        }

        #region Commands

        /// <summary>
        /// Created on first access and reused after that, so bindings always get the same command
        /// instance.
        /// </summary>
        public MvvmHelper.RelayCommand Copy => _copyCommand ?? (_copyCommand = new MvvmHelper.RelayCommand(OnCopyClicked));

        /// <summary>
        /// Builds both HTML and plain text from the same grid and puts them on the clipboard
        /// together. After that it logs a success event and shows a confirmation. If any step
        /// throws, including when RadGrid is unset, the exception is logged and no message is
        /// shown.
        /// </summary>
        public void CopyData()
        {
            try
            {
                var htmlHelper = new HtmlHelper
                {
                    CssStyle = Resources.CssStyle2,
                    ActionType = ActionType.Shopping
                };

                var text = htmlHelper.GetHtml(RadGrid);
                var data = htmlHelper.GetString(RadGrid);

                ClipboardHelper.CopyToClipboard(text, data);

                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_SHOPPING_COPY,
                    TraceCustomEvent.EventType.Success,
                    NonLocalizableResource.EVENT_NAME_SHOPPING_COPY,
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
        /// Raises a notification for the whole collection after changing every row's flag.
        /// </summary>
        public void SelectAll(bool state)
        {
            foreach (var availModel in AirAvailModels)
            {
                availModel.IsSelected = state;
            }

            OnPropertyChanged("AirAvailModels");
        }

        /// <summary>
        /// A null or empty filter result leaves the selection unchanged. Otherwise all rows are
        /// cleared first, and then the first row that Equals each filtered item is selected. If
        /// several rows are equal, only the first of them is marked.
        /// </summary>
        public void OnFilterClicked(ObservableCollection<AirAvailModel> filteredItems)
        {
            if (filteredItems != null && filteredItems.Any())
            {
                SelectAll(false);
                foreach (var item in filteredItems)
                {
                    IEnumerable<AirAvailModel> items =
                        AirAvailModels.Where(s => s.Equals(item));

                    if (items.Any())
                    {
                        items.First().IsSelected = true;
                    }
                }

                OnPropertyChanged("AirAvailModels");
            }
        }

        #endregion
    }
}
