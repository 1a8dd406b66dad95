/*
 * View model for a popup where the user picks negotiated rate access codes for a new hotel search.
 * When the window-open event arrives, it resets the selection and rebuilds the master and regular
 * code lists from the hotel data service's chunks for the current search. It counts matching
 * loaded hotels for each code, then may autoselect the next untried chunk. The view reports check
 * and uncheck actions through the Selected and Unselected methods, which keep codes from only one
 * section selected at a time. RunNewSearch checks the selection against its limits and publishes
 * it, and a search-started event hides the popup and clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Fenvato.Controls.Controls.Models;
using Fenvato.Controls.Enums;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Core.Services;
using Fenvato.DataServices.NewSearchBookService.Search;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.ViewModels
{
    public class RateCodesSelectionViewModel :
        IHandle<RateCodesSelectionWindowOpenEvent>,
        IHandle<HotelsSearchStartedEvent>,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Format strings filled in by UpdateDisplayingData and MaxRateAccessCodesCountText.
        /// </summary>
        private const string UsedRateCodesMessageFormat = "Current search performed with: {0}";
        private const string NoRateCodesUsedMessageText = "Current search performed with: No Negotiated Rate Codes";
        private const string MaxRateAccessCodesCountTextFormat = "Negotiated Rate Codes (Max of {0})";

        private readonly IEventAggregator eventAggregator;
        private readonly ILoggingService loggingService;
        private readonly IHotelDataService hotelDataService;
        private readonly ISearchService searchService;

        /// <summary>
        /// While true, the four Selected/Unselected handlers return at once, so selection changes
        /// the class makes itself (clearing the other list, autoselecting) are not handled as new
        /// user input.
        /// </summary>
        private bool ignoreRateCodeSelectionChanged;

        public RateCodesSelectionViewModel(
            IEventAggregator eventAggregator,
            ILoggingService loggingService,
            ISearchService searchService,
            IHotelDataService hotelDataService)
        {
            this.eventAggregator = eventAggregator;
            this.loggingService = loggingService;
            this.hotelDataService = hotelDataService;
            this.searchService = searchService;

            // Subscribing here lets both Handle overloads receive events from the aggregator.
            this.eventAggregator.Subscribe(this);

            // Both lists start empty so the Count and Any calls made before the first window-open
            // event do not meet a null collection.
            this.MasterRateCodes = new ObservableCollection<RateCodeItem>();
            this.RateCodes = new ObservableCollection<RateCodeItem>();
        }

        /// <summary>
        /// Keeps attached handlers out of the serialized state if the object is ever serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True when at least one item in either list is checked; the Unselected handlers use it to
        /// choose between keeping a section and falling back to no codes.
        /// </summary>
        private bool IsAnyRateCodeSelected
        {
            get
            {
                var masterCodesSelectedCount = this.MasterRateCodes.Count(x => x.IsSelected);
                var codesSelectedCount = this.RateCodes.Count(x => x.IsSelected);

                return masterCodesSelectedCount > 0 || codesSelectedCount > 0;
            }
        }

        /// <summary>
        /// Falls back to 0 without a data service; with 0, any selected regular code makes
        /// RunNewSearch throw, and AreMaxRateCodesSelected becomes true even with nothing selected
        /// (0 &gt;= 0).
        /// </summary>
        public int MaxRateAccessCodesCount => this.hotelDataService?.MaxRateAccessCodesCount ?? 0;

        #region Properties

        private bool isVisible;
        public bool IsVisible
        {
            get { return this.isVisible; }
            set
            {
                // Returning on an equal value avoids raising PropertyChanged when nothing changed;
                // the other setters follow the same pattern.
                if (Equals(this.isVisible, value))
                {
                    return;
                }

                this.isVisible = value;
                this.OnPropertyChanged("IsVisible");
            }
        }

        private string usedRateCodesMessageText;
        public string UsedRateCodesMessageText
        {
            get { return this.usedRateCodesMessageText; }
            set
            {
                if (string.Equals(this.usedRateCodesMessageText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.usedRateCodesMessageText = value;
                this.OnPropertyChanged("UsedRateCodesMessageText");
            }
        }

        /// <summary>
        /// Computed on every read; no change notification is raised for this property in this
        /// class.
        /// </summary>
        public string MaxRateAccessCodesCountText =>
            string.Format(RateCodesSelectionViewModel.MaxRateAccessCodesCountTextFormat, this.MaxRateAccessCodesCount);

        private ObservableCollection<RateCodeItem> masterRateCodes;
        public ObservableCollection<RateCodeItem> MasterRateCodes
        {
            get
            {
                return this.masterRateCodes;
            }
            set
            {
                // Reference comparison, so assigning a new collection with the same items still
                // raises the notifications below.
                if (this.masterRateCodes == value)
                {
                    return;
                }

                this.masterRateCodes = value;
                // The computed properties that depend on the collection are announced along with
                // it, so bindings to the section visibility refresh when UpdateDisplayingData
                // swaps in a new list.
                this.OnPropertyChanged("IsAnyRateCodeSelected");
                this.OnPropertyChanged("CanShowMasterRateCodesSection");
                this.OnPropertyChanged("MasterRateCodes");
            }
        }

        private ObservableCollection<RateCodeItem> rateCodes;
        public ObservableCollection<RateCodeItem> RateCodes
        {
            get
            {
                return this.rateCodes;
            }
            set
            {
                if (this.rateCodes == value)
                {
                    return;
                }

                this.rateCodes = value;
                this.OnPropertyChanged("IsAnyRateCodeSelected");
                this.OnPropertyChanged("CanShowRateCodesSection");
                this.OnPropertyChanged("RateCodes");
            }
        }

        private bool areMaxRateCodesSelected;
        public bool AreMaxRateCodesSelected
        {
            get 
            { 
                return this.areMaxRateCodesSelected;
            }
            set
            {
                if (Equals(this.areMaxRateCodesSelected, value))
                {
                    return;
                }

                this.areMaxRateCodesSelected = value;
                this.OnPropertyChanged("AreMaxRateCodesSelected");
            }
        }

        
        private bool areMaxMasterRateCodesSelected;
        public bool AreMaxMasterRateCodesSelected
        {
            get 
            { 
                return this.areMaxMasterRateCodesSelected;
            }
            set
            {
                if (Equals(this.areMaxMasterRateCodesSelected, value))
                {
                    return;
                }

                this.areMaxMasterRateCodesSelected = value;
                this.OnPropertyChanged("AreMaxMasterRateCodesSelected");
            }
        }

        /// <summary>
        /// False when the collection is null or empty; the null check makes the comparison with
        /// true needed.
        /// </summary>
        public bool CanShowMasterRateCodesSection => this.MasterRateCodes?.Any() == true;

        public bool CanShowRateCodesSection => this.RateCodes?.Any() == true;

        private RateAccessCodeSectionType selectedRateCodeSectionType;
        public RateAccessCodeSectionType SelectedRateCodeSectionType
        {
            get
            {
                return this.selectedRateCodeSectionType;
            }
            set
            {
                if (Equals(this.selectedRateCodeSectionType, value))
                {
                    return;
                }

                this.selectedRateCodeSectionType = value;
                this.OnPropertyChanged("SelectedRateCodeSectionType");
            }
        }

        #endregion

        /// <summary>
        /// Order matters: Clear resets the old lists, UpdateDisplayingData builds new ones, and
        /// only then can autoselection set checks on the new items before the popup is shown.
        /// </summary>
        public void Handle(RateCodesSelectionWindowOpenEvent message)
        {
            this.loggingService.LogInfo("RateCodesSelectionPopupOpenEvent");

            this.Clear();
            this.UpdateDisplayingData();
            this.TryToAutoselectRateCodes();

            this.IsVisible = true;
        }

        public void Handle(HotelsSearchStartedEvent message)
        {
            this.loggingService.LogInfo("HotelsSearchStartedEvent");

            // The popup is hidden before Clear, so the reset selection is not seen while it is
            // still open.
            this.Close();
            this.Clear();
        }

        public void Close()
        {
            this.loggingService.LogInfo();

            this.IsVisible = false;
        }

        public void Clear()
        {
            this.loggingService.LogInfo();

            this.SelectNoRateCodesSection();
        }

        /// <summary>
        /// Builds the code list from the active section only. In the NoRateCodes section the list
        /// stays empty, and an empty list is still published to request a search without codes.
        /// </summary>
        public void RunNewSearch()
        {
            this.loggingService.LogInfo();

            var rateCodes = new List<IRateAccessCode>();

            switch (this.SelectedRateCodeSectionType)
            {
                case RateAccessCodeSectionType.MasterRateCodes:
                    var masterRateCodes = this.MasterRateCodes
                        .Where(x => x.IsSelected)
                        .Select(x => x.RateCodeModel)
                        .ToList();

                    // At most one master code is allowed, matching the limit of 1 used by
                    // UpdateRateCodeSelectionAvailability.
                    if (masterRateCodes.Count > 1)
                    {
                        throw new Exception("Too many master rate access codes selected. Max count is 1");
                    }

                    rateCodes.AddRange(masterRateCodes);
                    break;

                case RateAccessCodeSectionType.RateCodes:
                    var maxCodesCount = this.MaxRateAccessCodesCount;
                    var codes = this.RateCodes
                        .Where(x => x.IsSelected)
                        .Select(x => x.RateCodeModel)
                        .ToList();

                    // Example: with a maximum of 3 and four checked codes this throws; with
                    // exactly 3 the codes are published.
                    if (codes.Count > maxCodesCount)
                    {
                        throw new Exception($"Too many rate access codes selected. Max count is {maxCodesCount}");
                    }

                    rateCodes.AddRange(codes);
                    break;
            }

            this.loggingService.LogInfo("HotelsSearchWithNewRateCodesRequestedEvent has been PublishOnUIThread");
            // The event is published on the UI thread even when RunNewSearch is called from
            // elsewhere.
            this.eventAggregator.PublishOnUIThread(new HotelsSearchWithNewRateCodesRequestedEvent(rateCodes));
        }

        public void MasterRateCodeSelected()
        {
            this.loggingService.LogInfo();

            // Changes made by this class itself arrive while the flag is set and are ignored here.
            if (this.ignoreRateCodeSelectionChanged)
            {
                return;
            }

            this.ignoreRateCodeSelectionChanged = true;
            this.SelectMasterRateCodesSection();
            this.ignoreRateCodeSelectionChanged = false;
        }

        public void MasterRateCodeUnselected()
        {
            this.loggingService.LogInfo();

            if (this.ignoreRateCodeSelectionChanged)
            {
                return;
            }

            this.ignoreRateCodeSelectionChanged = true;

            // Example: if another master code is still checked, the master section stays active;
            // if unchecking left nothing checked in either list, the selection falls back to
            // NoRateCodes.
            if (this.IsAnyRateCodeSelected)
            {
                this.SelectMasterRateCodesSection();
            }
            else
            {
                this.SelectNoRateCodesSection();
            }

            this.ignoreRateCodeSelectionChanged = false;
        }

        public void RateCodeSelected()
        {
            this.loggingService.LogInfo();

            if (this.ignoreRateCodeSelectionChanged)
            {
                return;
            }

            this.ignoreRateCodeSelectionChanged = true;
            this.SelectRateCodesSection();
            this.ignoreRateCodeSelectionChanged = false;
        }

        public void RateCodeUnselected()
        {
            this.loggingService.LogInfo();

            if (this.ignoreRateCodeSelectionChanged)
            {
                return;
            }

            this.ignoreRateCodeSelectionChanged = true;

            if (this.IsAnyRateCodeSelected)
            {
                this.SelectRateCodesSection();
            }
            else
            {
                this.SelectNoRateCodesSection();
            }

            this.ignoreRateCodeSelectionChanged = false;
        }

        /// <summary>
        /// Called for an explicit section choice. The flag is set without checking its prior value,
        /// so the clearing done by the section switch is not treated as user input.
        /// </summary>
        public void RateCodesSectionSelected(RateAccessCodeSectionType section)
        {
            this.ignoreRateCodeSelectionChanged = true;

            switch (section)
            {
                case RateAccessCodeSectionType.MasterRateCodes:
                    this.SelectMasterRateCodesSection();
                    break;

                case RateAccessCodeSectionType.RateCodes:
                    this.SelectRateCodesSection();
                    break;

                case RateAccessCodeSectionType.NoRateCodes:
                    this.SelectNoRateCodesSection();
                    break;
            }

            this.ignoreRateCodeSelectionChanged = false;
        }

        /// <summary>
        /// Switching to master codes unchecks every regular code, then recomputes the limit flags
        /// because the counts have just changed.
        /// </summary>
        private void SelectMasterRateCodesSection()
        {
            this.loggingService.LogInfo();

            this.SelectedRateCodeSectionType = RateAccessCodeSectionType.MasterRateCodes;
            this.ClearRateCodesSelection();
            this.UpdateRateCodeSelectionAvailability();
        }

        private void SelectRateCodesSection()
        {
            this.loggingService.LogInfo();

            this.SelectedRateCodeSectionType = RateAccessCodeSectionType.RateCodes;
            this.ClearMasterRateCodesSelection();
            this.UpdateRateCodeSelectionAvailability();
        }

        private void SelectNoRateCodesSection()
        {
            this.loggingService.LogInfo();

            this.SelectedRateCodeSectionType = RateAccessCodeSectionType.NoRateCodes;
            this.ClearMasterRateCodesSelection();
            this.ClearRateCodesSelection();
            this.UpdateRateCodeSelectionAvailability();
        }

        /// <summary>
        /// Recounts checked items in both lists; call it after any change to IsSelected so the
        /// limit flags stay current.
        /// </summary>
        private void UpdateRateCodeSelectionAvailability()
        {
            this.loggingService.LogInfo();

            var masterCodesSelectedCount = this.MasterRateCodes.Count(x => x.IsSelected);
            var codesSelectedCount = this.RateCodes.Count(x => x.IsSelected);

            // Master codes are limited to one. Example: one checked master code sets this to true;
            // none sets it to false.
            this.AreMaxMasterRateCodesSelected = masterCodesSelectedCount >= 1;
            // Example: with a maximum of 2, two checked regular codes set this to true and one
            // sets it to false.
            this.AreMaxRateCodesSelected = codesSelectedCount >= this.MaxRateAccessCodesCount;
        }

        private void ClearRateCodesSelection()
        {
            foreach (var rateCodeItem in this.RateCodes)
            {
                rateCodeItem.IsSelected = false;
            }
        }

        private void ClearMasterRateCodesSelection()
        {
            foreach (var rateCodeItem in this.MasterRateCodes)
            {
                rateCodeItem.IsSelected = false;
            }
        }

        private void UpdateDisplayingData()
        {
            this.loggingService.LogInfo();

            // Both values are null without a data service, which leads to the no-codes message and
            // two empty lists below.
            var usedWithHotelsCodesChunks = this.hotelDataService?.RateCodesWithHotelsUsedForCurrentSearch;
            var codesChunks = this.hotelDataService?.RateCodeChunksAppliedForCurrentSearch;

            if (usedWithHotelsCodesChunks != null && usedWithHotelsCodesChunks.Any())
            {
                // The used codes are passed to TextHelper.Join with a plus sign as the separator,
                // and the result is inserted into the usage message.
                var usedCodesText = Core.Helpers.TextHelper.Join(usedWithHotelsCodesChunks, "+");
                this.UsedRateCodesMessageText = string.Format(
                    RateCodesSelectionViewModel.UsedRateCodesMessageFormat, 
                    usedCodesText);
            }
            else
            {
                this.UsedRateCodesMessageText = RateCodesSelectionViewModel.NoRateCodesUsedMessageText;
            }

            // A snapshot of the loaded hotels is taken once and shared by every CreateCodeItem
            // call.
            var hotels = this.searchService.LoadedHotels.Values.ToList();

            // Flattens all chunks, keeps only master codes and wraps each one with its hotel
            // count; the null-coalescing fallback gives an empty list when there are no chunks.
            var masterCodes = codesChunks
                ?.SelectMany(chunk => chunk.Where(code => code.IsMasterCode)
                .Select(code => this.CreateCodeItem(code, hotels)))
                .ToList() 
                ?? new List<RateCodeItem>();
            // New collections are assigned instead of changing the old ones, so the setters raise
            // the section-visibility notifications.
            this.MasterRateCodes = new ObservableCollection<RateCodeItem>(masterCodes);

            var codes = codesChunks
                ?.SelectMany(chunk => chunk.Where(code => code.IsMasterCode == false)
                    .Select(code => this.CreateCodeItem(code, hotels)))
                .ToList()
                ?? new List<RateCodeItem>();
            this.RateCodes = new ObservableCollection<RateCodeItem>(codes);
        }

        private RateCodeItem CreateCodeItem(IRateAccessCode rateCode, List<Core.Domain.HotelInfo> hotels)
        {
            this.loggingService.LogInfo();

            var currency = this.hotelDataService?.CurrentCurrency;

            var withHotelsRateCodes = this.hotelDataService?.RateCodesWithHotelsUsedForCurrentSearch;
            // Codes are matched case-insensitively, so "abc" in the used list matches a code
            // "ABC".
            var isCodeUsedWithHotels = withHotelsRateCodes?
                .Any(code => string.Equals(rateCode.Code, code, StringComparison.InvariantCultureIgnoreCase)) ?? false;

            var withoutHotelsRateCodes = this.hotelDataService?.RateCodesWithoutHotelsUsedForCurrentSearch;
            // Checked only when the code was not already found among the codes used with hotels,
            // so one code never counts as both.
            var isCodeUsedWithoutHotels = isCodeUsedWithHotels == false
                && (withoutHotelsRateCodes?.Any(
                        code => string.Equals(rateCode.Code, code, StringComparison.InvariantCultureIgnoreCase)) 
                    ?? false);

            var hotelsCount = 0;

            // A hotel count is computed only for codes used with hotels; codes used without hotels
            // and unused codes keep a count of 0.
            if (isCodeUsedWithHotels || isCodeUsedWithoutHotels)
            {
                if (isCodeUsedWithHotels)
                {
                    if (rateCode.IsMasterCode == true)
                    {
                        // A master code is counted against every loaded hotel.
                        hotelsCount = hotels.Count;
                    }
                    else if (string.IsNullOrEmpty(currency) == false)
                    {
                        // Example: with currency USD and 10 loaded hotels, a regular code found in
                        // the USD rate lists of 3 hotels gets a count of 3. Hotels without a USD
                        // rate list do not count, and without a current currency the count stays
                        // 0.
                        hotelsCount = hotels
                            .Count(hotel =>
                            {
                                Core.Domain.RateList rates = null;
                                var isContainsRateCode = false;

                                if (hotel.RatesByCurrency.TryGetValue(currency, out rates))
                                {
                                    isContainsRateCode = rates.Any(rate => string.Equals(
                                        rate.RateAccessCode,
                                        rateCode.Code,
                                        StringComparison.InvariantCultureIgnoreCase));
                                }

                                return isContainsRateCode;
                            });
                    }
                }
            }

            // Marks the code as checked when it was used in the current search, with or without
            // hotels.
            var isSelected = isCodeUsedWithHotels || isCodeUsedWithoutHotels;

            return new RateCodeItem(rateCode, hotelsCount, isSelected);
        }

        private void TryToAutoselectRateCodes()
        {
            this.loggingService.LogInfo();

            var usedRateCodesWithHotels = this.hotelDataService?.RateCodesWithHotelsUsedForCurrentSearch;
            var codesChunks = this.hotelDataService?.RateCodeChunksAppliedForCurrentSearch;
            List<IRateAccessCode> rateCodesToAutoselect = null;

            // Autoselection is skipped for multi-property searches. If the search service or its
            // parameters are null, the comparison is not equal, so autoselection still runs.
            if (this.searchService?.CurrentSearchParameters?.SearchType != Core.Domain.SearchTypes.MultiProperty)
            {
                if (usedRateCodesWithHotels?.Any() == true && codesChunks?.Any() == true)
                {
                    // Looks for the first chunk that contains a used code and is followed by a
                    // chunk with none. Example: with chunks [A,B],[C],[D] and used codes {A},
                    // chunk [C] is chosen; with used codes {A,C}, chunk [D] is chosen; if only the
                    // last chunk has used codes, nothing is chosen.
                    for (var i = 0; i < codesChunks.Count; i++)
                    {
                        if (codesChunks[i].Select(x => x.Code).Any(code => usedRateCodesWithHotels.Contains(code)))
                        {
                            if (i + 1 < codesChunks.Count
                                && codesChunks[i + 1].Select(x => x.Code).Any(
                                    code => usedRateCodesWithHotels.Contains(code)) == false)
                            {
                                rateCodesToAutoselect = codesChunks[i + 1].ToList();
                                break;
                            }
                        }
                    }
                }
            }

            if (rateCodesToAutoselect != null && rateCodesToAutoselect.Any())
            {
                // The flag stays set while sections are switched and items are checked, so any
                // handler calls these changes cause are ignored.
                this.ignoreRateCodeSelectionChanged = true;

                // The section is chosen from the first code of the chunk, and only the list for
                // that section is updated.
                if (rateCodesToAutoselect.First().IsMasterCode)
                {
                    this.SelectMasterRateCodesSection();

                    foreach (var masterRateCode in this.MasterRateCodes)
                    {
                        // Every item in the list is reassigned, so only codes from the chosen
                        // chunk stay checked (matched case-insensitively); the checks set by
                        // CreateCodeItem are replaced.
                        masterRateCode.IsSelected = rateCodesToAutoselect
                            .Any(code => string.Equals(code.Code, masterRateCode.Code, StringComparison.InvariantCultureIgnoreCase));
                    }
                }
                else
                {
                    this.SelectRateCodesSection();

                    foreach (var rateCode in this.RateCodes)
                    {
                        rateCode.IsSelected = rateCodesToAutoselect
                            .Any(code => string.Equals(code.Code, rateCode.Code, StringComparison.InvariantCultureIgnoreCase));
                    }
                }

                this.ignoreRateCodeSelectionChanged = false;

                // Runs after the items are checked, since the section switch recomputed the limit
                // flags before the new checks were set.
                this.UpdateRateCodeSelectionAvailability();
            }
            else
            {
                // With no chunk to autoselect, both lists are unchecked and the no-codes section
                // is active.
                this.SelectNoRateCodesSection();
            }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
