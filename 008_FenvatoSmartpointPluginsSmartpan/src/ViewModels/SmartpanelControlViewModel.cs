/*
 * Hosts a set of tab view models (air search, air pricing, edit and plugin-supplied tabs) and
 * keeps them in step with the current booking file and the selected booking template. Template
 * choice flows from the template manager's list through SelectedTemplate into a booking-file
 * template, which is pushed to tabs through their OnBookingFileDisplayed, RefreshTabData and
 * RefreshAction delegates. The canApplyTemplate flag is switched off while selection is changed in
 * code, so ApplyTemplate does nothing meanwhile. Selection, auto-refresh and pending-refresh
 * changes are handled in one PropertyChanged handler that refreshes tabs and enables the selected
 * tab's buttons. Tabs are expected to be added before the selected index is used.
 */
using System;
using Autofac;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.Models;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpanel.Core.Common;
using Fenvato.Smartpanel.Core.Helpers;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpanel.Core.Interfaces;
using Fenvato.Smartpoint.Controls.Pnr;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins;
using Fenvato.Smartpoint.Plugins.Smartpanel.Helpers;
using Fenvato.Smartpoint.Plugins.Smartpanel.Services;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.GallaDor.Container;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using SmartpanelPlusResources = Fenvato.Smartpoint.Plugins.Smartpanel.Properties.Resources;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels
{
    public class SmartpanelControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Target positions in TabItemsCollection; AddTabItemsControls inserts the matching
        /// built-in tabs at these indexes when the collection is already long enough, and other
        /// members index the collection with them directly.
        /// </summary>
        private const int AirSearchTabIndex = 0;
        private const int AirPricingTabIndex = 1;
        private const int EditTabIndex = 2;
        private const int CarTabIndex = 3;
        private const int RailTabIndex = 4;

        /// <summary>
        /// Static, so every instance of this view model shares the template computed by the last
        /// LoadDataContext or set through the public property.
        /// </summary>
        private static ITemplateModel defaultCurrentBookingFileTemplate;

        /// <summary>
        /// Holds the whole key/template pair so the display key stays available; SelectedTemplate
        /// exposes only its Value.
        /// </summary>
        private KeyValuePair<string, ITemplateModel> selectedTemplate;
        private Visibility deleteButtonVisibility;
        private bool saveAsButtonVisibility;        
        private ITemplateModel currentTemplate;
        private ITemplateManager templateManager;
        private IFrameworkLogic frameworkLogic;
        private NonHostContentModifiersTabViewModel nonHostContentModifiersViewModel;

        private int selectedTabIndex;
        private ReturnValidationResultParameters validationErrorBridge = new ReturnValidationResultParameters(true, string.Empty);
        private RelayCommand applyTemplateCommand;
        /// <summary>
        /// While false, ApplyTemplate returns at once and the cached ApplyTemplateCommand reports
        /// it cannot execute.
        /// </summary>
        private bool canApplyTemplate;
        private double controlHeight;
        private ObservableCollection<ISmartPanelButtonModel> buttonModelSelected;
        private bool isAirPricingEnabled;
        /// <summary>
        /// Set when a refresh is owed to the tab that next gains focus; together with IsAutoRefresh
        /// it decides whether the selected tab's buttons are enabled.
        /// </summary>
        private bool isRefreshRequiredOnFocus;

        /// <summary>
        /// Order matters: LoadDataContext creates TabItemsCollection, so the CollectionChanged
        /// subscription must come after it, and LoadTemplates must run first so the placeholder or
        /// policy template exists before the booking-file template is built.
        /// </summary>
        internal SmartpanelControlViewModel()
        {
            this.frameworkLogic = new FrameworkLogic();
            this.templateManager = PnrAssistContainer.Instance.Resolve<ITemplateManager>();
            this.selectedTabIndex = AirSearchTabIndex;
            this.canApplyTemplate = true;

            this.LoadTemplates();
            this.LoadDataContext();

            // The handler is attached last, so property changes raised while loading templates do
            // not reach it.
            this.PropertyChanged += this.OnPropertyChanged;
            this.TabItemsCollection.CollectionChanged += this.TabItemsCollectionOnCollectionChanged;
        }

        public ITemplateModel CurrentTemplate
        {
            get
            {
                return this.currentTemplate;
            }

            private set
            {
                this.currentTemplate = value;
                this.OnPropertyChanged("CurrentTemplate");
            }
        }       

        public static ITemplateModel DefaultCurrentBookingFileTemplate
        {
            get => defaultCurrentBookingFileTemplate;
            set => defaultCurrentBookingFileTemplate = value;
        }
        
        public Visibility DeleteButtonVisibility
        {
            get { return this.deleteButtonVisibility; }
            set
            {
                this.deleteButtonVisibility = value;
                this.OnPropertyChanged("DeleteButtonVisibility");
            }
        }

        /// <summary>
        /// Returns the manager's own collection, so inserting into it here (as LoadTemplates does)
        /// changes the list the manager holds.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, ITemplateModel>> Templates
        {
            get
            {
                return this.templateManager.Templates;
            }
        }

        /// <summary>
        /// The getter yields null when no pair has been chosen, because the default pair's Value is
        /// null.
        /// </summary>
        public ITemplateModel SelectedTemplate
        {
            get
            {
                return this.selectedTemplate.Value;
            }

            set
            {
                if (value != null)
                {
                    // Matching uses reference equality on the interface; if the template is not in
                    // the list, FirstOrDefault yields the default pair and the getter then returns
                    // null. A null value is ignored and leaves the selection as it was.
                    this.selectedTemplate = this.Templates.FirstOrDefault(x => x.Value == value);
                    this.OnPropertyChanged("SelectedTemplate");
                }
            }
        }

        public NonHostContentModifiersTabViewModel NonHostContentModifiersViewModel
        {
            get { return this.nonHostContentModifiersViewModel; }
            set
            {
                this.nonHostContentModifiersViewModel = value;
                this.OnPropertyChanged("NonHostContentModifiersViewModel");
            }
        }

        public int SelectedTabIndex
        {
            get { return this.selectedTabIndex; }
            set
            {
                this.selectedTabIndex = value;
                this.OnPropertyChanged("SelectedTabIndex");
            }
        }

        public bool SaveAsButtonVisibility
        {
            get { return this.saveAsButtonVisibility; }
            set
            {
                this.saveAsButtonVisibility = value;
                this.OnPropertyChanged("SaveAsButtonVisibility");
            }
        }

        /// <summary>
        /// Each new height is forwarded to the first two tabs before the change is announced.
        /// </summary>
        public double ControlHeight
        {
            get => this.controlHeight;
            set
            {
                this.controlHeight = value;
                this.UpdateContainerHeight(value);
                this.OnPropertyChanged("ControlHeight");
            }
        }

        /// <summary>
        /// Built in LoadDataContext; its CollectionChanged event drives the SmartpanelVisibility
        /// notification.
        /// </summary>
        public ThreadSafeObservableCollection<ITabItemModel> TabItemsCollection { get; set; }

        public ObservableCollection<ISmartPanelButtonModel> ButtonModelSelected
        {
            get => buttonModelSelected;
            set
            {
                this.buttonModelSelected = value;
                this.OnPropertyChanged("ButtonModelSelected");
            }
        }

        public bool IsAirPricingEnabled
        {
            get => isAirPricingEnabled;
            set
            {
                this.isAirPricingEnabled = value;
                this.OnPropertyChanged("IsAirPricingEnabled");
            }
        }

        public ReturnValidationResultParameters ValidationErrorBridge
        {
            get => this.validationErrorBridge;
            set
            {
                this.validationErrorBridge = value;
                this.OnPropertyChanged("ValidationErrorBridge");
            }
        }

        /// <summary>
        /// True when at least one tab is Visible; false for an empty or missing collection.
        /// </summary>
        public bool SmartpanelVisibility
        {
            get
            {
                if (this.TabItemsCollection != null)
                {
                    return this.TabItemsCollection.Any(tab => tab.IsVisible.Equals(Visibility.Visible));
                }

                return false;
            }
        }

        /// <summary>
        /// Built on every read from the selected template and the cached booking file, falling back
        /// to the live booking file when no cached one exists; null if there is no template
        /// manager.
        /// </summary>
        public ITemplateModel CurrentBookingFileTemplate
        {
            get
            {
                return this.templateManager?.GetCurrentBookingFileTemplate(
                    this.SelectedTemplate,
                    Plugin.CachedBookingFile ?? Plugin.BookingFile);
            }
        }

        /// <summary>
        /// The value is stored in application settings and saved at once, so it persists between
        /// sessions. Turning it on refreshes the selected tab before the change is raised.
        /// </summary>
        public bool IsAutoRefresh
        {
            get
            {
                return Fenvato.Smartpoint.Properties.Settings.Default.SmartPanelAutoRefresh;
            }

            set
            {
                Fenvato.Smartpoint.Properties.Settings.Default.SmartPanelAutoRefresh = value;
                Fenvato.Smartpoint.Properties.Settings.Default.Save();
                
                if(value)
                {
                    this.RefreshSelectedTabItem();
                }

                this.OnPropertyChanged("IsAutoRefresh");
            }
        }
        
        public bool IsRefreshRequiredOnFocus 
        { 
            get => this.isRefreshRequiredOnFocus;
            set
            {
                this.isRefreshRequiredOnFocus = value;
                this.OnPropertyChanged("IsRefreshRequiredOnFocus");
            }
        }

        /// <summary>
        /// Guards the one-time pricing refresh in the multi-window layout; set to true by the
        /// PropertyChanged handler and never reset here.
        /// </summary>
        public bool IsAirPricingTabOpenForFirstTime { get; set; }

        /// <summary>
        /// A new command object is created on each read; only ApplyTemplateCommand is cached.
        /// </summary>
        public ICommand Refresh
        {
            get
            {
                return new RelayCommand(a => this.RefreshGui());
            }
        }

        public ICommand SettingSave
        {
            get { return new RelayCommand(a => this.SaveTemplate()); }
        }

        /// <summary>
        /// Created once so the view keeps one instance whose CanExecute follows canApplyTemplate.
        /// </summary>
        public ICommand ApplyTemplateCommand
        {
            get { return this.applyTemplateCommand ?? (this.applyTemplateCommand = new RelayCommand(a => this.ApplyTemplate(), a => this.CanApplyTemplate())); }
        }

        public ICommand DeleteTemplateCommand
        {
            get { return new RelayCommand(a => this.DeleteTemplate()); }
        }

        public ICommand ChangeTabItemButtons
        {
            get { return new RelayCommand(a => this.SetTabItemButtons()); }
        }

        public ICommand TabItemGotFocus
        {
            get { return new RelayCommand(a => this.OnTabItemFocus()); }
        }

        /// <summary>
        /// Does nothing unless a cached booking file exists. The template is read before
        /// SetSelectedTemplate, which may replace it with the first policy-loaded template through
        /// the ref argument.
        /// </summary>
        public void UpdateAirTabs(bool refreshPricingTab, bool focusPricingTab)
        {
            if (Plugin.CachedBookingFile != null)
            {
                // if booking file contains air segment then disable Templates option.
                if (Plugin.CachedBookingFile?.AirSegments != null && Plugin.CachedBookingFile.AirSegments.Any())
                {
                    this.canApplyTemplate = false;
                }

                // canApplyTemplate ends up false when the booking file holds air segments, so
                // selecting a template inside SetSelectedTemplate cannot trigger ApplyTemplate.
                ITemplateModel currentBookingFileTemplate = this.CurrentBookingFileTemplate;

                this.canApplyTemplate = Plugin.CachedBookingFile?.AirSegments == null 
                                        || !Plugin.CachedBookingFile.AirSegments.Any();

                this.SetSelectedTemplate(ref currentBookingFileTemplate);

                if (currentBookingFileTemplate != null && this.TabItemsCollection.Any())
                {
                    BookingFileDisplayedEventArgs eventArgs = new BookingFileDisplayedEventArgs
                    {
                        BookingFile = Plugin.CachedBookingFile ?? Plugin.BookingFile,
                    };

                    this.TabItemsCollection[AirSearchTabIndex].OnBookingFileDisplayed?.Invoke(eventArgs);
                    // Only the air search tab at position 0 is refreshed here, and only when there
                    // is a template and at least one tab.
                    this.TabItemsCollection[AirSearchTabIndex].RefreshTabData?.Invoke(currentBookingFileTemplate);
                }

                // Example: focusPricingTab true, SwitchToPricingAfterSelling on and pricing
                // disabled moves the index to 1 and then back to 0, raising two SelectedTabIndex
                // changes.
                if (focusPricingTab && this.SelectedTabIndex == AirSearchTabIndex
                    && Settings.Default.SwitchToPricingAfterSelling)
                {
                    this.SelectedTabIndex = AirPricingTabIndex;
                }

                if (!this.IsAirPricingEnabled && this.SelectedTabIndex == AirPricingTabIndex)
                {
                    this.SelectedTabIndex = AirSearchTabIndex;
                }

                // Reset whatever the air-segment state was, so templates can be applied again once
                // the update ends.
                this.canApplyTemplate = true;
            }
        }

        /// <summary>
        /// Each new tab is placed, given the current height if it is a search or pricing tab, and
        /// then sent the booking file and the shared default template.
        /// </summary>
        public void AddTabItemsControls(List<ITabItemModel> tabItems)
        {
            var bookingFile = Plugin.CachedBookingFile ?? Plugin.BookingFile;

            var eventArgs = new BookingFileDisplayedEventArgs { BookingFile = bookingFile };

            foreach (var tabItem in tabItems)
            {
                // A tab whose header already exists (exact, case-sensitive match) is skipped, so
                // adding the same tab twice has no effect.
                if (this.TabItemsCollection.Any(item => item.Header.Equals(tabItem.Header, System.StringComparison.InvariantCulture)))
                {
                    continue;
                }

                int? order = null;

                if (tabItem?.Header == SmartpanelPlusResources.EDIT_HEADER_LABEL)
                {
                    order = EditTabIndex;
                }
                else if (tabItem?.Header == SmartpanelPlusResources.AIRPRICING_TAB_HEADER)
                {
                    order = AirPricingTabIndex;
                    tabItem.RefreshContainerHeightAction.Invoke(ControlHeight);
                }
                else if (tabItem?.Header == SmartpanelPlusResources.AIRSEARCH_TAB_HEADER)
                {
                    order = AirSearchTabIndex;
                    tabItem.RefreshContainerHeightAction.Invoke(ControlHeight);
                }

                // Insertion only happens when the target index exists. Example: into an empty list
                // the pricing tab (order 1) is appended at 0; a later search tab (order 0) is
                // inserted at 0 and moves pricing to 1.
                if (order.HasValue && order.Value < this.TabItemsCollection.Count)
                {
                    this.TabItemsCollection.Insert(order.Value, tabItem);
                }
                else
                {
                    this.TabItemsCollection.Add(tabItem);
                }

                // Runs after each add so the buttons follow the tab at SelectedTabIndex, which now
                // exists since the collection holds at least one tab.
                this.SetTabItemButtons();

                tabItem.OnBookingFileDisplayed?.Invoke(eventArgs);
                tabItem.RefreshTabData?.Invoke(SmartpanelControlViewModel.DefaultCurrentBookingFileTemplate);
            }
        }

        /// <summary>
        /// Headers are compared ignoring case, unlike the case-sensitive duplicate check in
        /// AddTabItemsControls.
        /// </summary>
        public void RemoveTabItemControl(string tabitem)
        {
            for (int i = 0; i < this.TabItemsCollection.Count; i++)
            {
                if (this.TabItemsCollection[i].Header.Equals(tabitem, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    this.TabItemsCollection.Remove(this.TabItemsCollection[i]);
                }
            }
        }

        /// <summary>
        /// Must used by all Plugin and other module to call Smartpanel.
        /// Instead to update the property TabItemModel.IsVisible
        /// Use this method to update IsVisible
        /// </summary>
        /// <param name="tabItemId"></param>
        public void ShowTabItemControl(string tabItemId)
        {
            // Ids are matched ignoring case; an unknown id leaves every tab unchanged.
            if (this.TabItemsCollection.Any(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)).IsVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// Must used by all Plugin and other module to call Smartpanel.
        /// Instead to update the property TabItemModel.IsEnable
        /// Use this method to update IsEnable
        /// </summary>
        /// <param name="tabItemId"></param>
        public void EnableTabItemControl(string tabItemId)
        {
            if (this.TabItemsCollection.Any(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)).IsEnabled = true;
            }
        }
        
        /// <summary>
        /// Must used by all Plugin and other module to call Smartpanel.
        /// Instead to update the property TabItemModel.IsVisible
        /// Use this method to update IsVisible
        /// </summary>
        /// <param name="tabItemId"></param>
        public void HideTabItemControl(string tabItemId)
        {
            if (this.TabItemsCollection.Any(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                // If the tab being hidden is the selected one, selection moves to position 0
                // first, raising the SelectedTabIndex handler before the tab collapses.
                if (this.SelectedTabIndex == this.TabItemsCollection.IndexOf(this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase))))
                {
                    this.SelectedTabIndex = 0;
                }
                this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)).IsVisible = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Must used by all Plugin and other module to call Smartpanel.
        /// Instead to update the property TabItemModel.IsEnable
        /// Use this method to update IsEnable
        /// </summary>
        /// <param name="tabItemId"></param>
        public void DisableTabItemControl(string tabItemId)
        {
            if (this.TabItemsCollection.Any(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                if (this.SelectedTabIndex == this.TabItemsCollection.IndexOf(this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase))))
                {
                    this.SelectedTabIndex = 0;
                }
                this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)).IsEnabled = false;
            }
        }

        /// <summary>
        /// Must used by all Plugin and other module to call Smartpanel.
        /// Instead to update the property SelectedTabIndex
        /// Use this method to select a tab item
        /// </summary>
        /// <param name="tabItemId"></param>
        public void SelectTabItemControl(string tabItemId)
        {
            // Setting the index raises the SelectedTabIndex handler, which refreshes and enables
            // buttons just as a user selection would.
            if (this.TabItemsCollection.Any(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase)))
            {
                var tabItem = this.TabItemsCollection.First(x => x.TabItemId.Equals(tabItemId, System.StringComparison.InvariantCultureIgnoreCase));
                var tabItemIndex = this.TabItemsCollection.IndexOf(tabItem);
                this.SelectedTabIndex = tabItemIndex;
            }
        }

        /// <summary>
        /// Prefers the first policy-loaded template, otherwise the placeholder entry;
        /// canApplyTemplate is off meanwhile so the selection change does not apply a template.
        /// </summary>
        internal void SetDefaultTemplate()
        {
            this.canApplyTemplate = false;
            if (this.Templates.Any(x => x.Value.LoadedFromPolicy))
            {
                this.SelectedTemplate = this.Templates.First(x => x.Value.LoadedFromPolicy).Value;
            }
            else
            {
                //-- set default item
                var template = this.Templates.FirstOrDefault(x => x.Key == SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM);
                // If the placeholder is missing, FirstOrDefault yields a null Value, which the
                // SelectedTemplate setter ignores, keeping the previous selection.
                this.SelectedTemplate = template.Value;
            }

            this.canApplyTemplate = true;
            this.DeleteButtonVisibility = Visibility.Hidden;
        }
        
        /// <summary>
        /// Only positions 0 and 1 receive the height, whichever tabs occupy them.
        /// </summary>
        private void UpdateContainerHeight(double value)
        {
            var tabItems = this.TabItemsCollection;
            if (tabItems != null && tabItems.Any())
            {
                if (tabItems.Count > 0)
                {
                    tabItems[0].RefreshContainerHeightAction.Invoke(value);
                }

                if (tabItems.Count > 1)
                {
                    tabItems[1].RefreshContainerHeightAction.Invoke(value);
                }
            }
        }

        /// <summary>
        /// Computes the shared default template from the current selection and booking file, then
        /// lets SetSelectedTemplate swap in a policy-loaded template through the ref argument.
        /// </summary>
        private void LoadDataContext()
        {
            this.canApplyTemplate = false;
            defaultCurrentBookingFileTemplate = this.templateManager.GetCurrentBookingFileTemplate(
                    this.SelectedTemplate,
                    Plugin.CachedBookingFile ?? Plugin.BookingFile);


            this.SetSelectedTemplate(ref defaultCurrentBookingFileTemplate);

            // Replaces any earlier collection with a new empty one; the constructor subscribes to
            // it only after this call.
            this.TabItemsCollection = new ThreadSafeObservableCollection<ITabItemModel>();

            this.canApplyTemplate = true;
        }

        /// <summary>
        /// Reacts to three properties only. Code that reaches these branches expects
        /// ButtonModelSelected to be set and SelectedTabIndex to point at an existing tab.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("SelectedTabIndex"))
            {
                PanelUiHelper.Instance.ClearErrorMessages();
                // The selected tab is refreshed here only when auto-refresh is off; with
                // auto-refresh on, the refresh came from the IsAutoRefresh setter instead.
                if (!this.IsAutoRefresh)
                {
                    this.RefreshSelectedTabItem();
                }
                // In the multi-window layout the pricing tab gets one RefreshAction with the
                // default template the first time it is selected; the flag blocks repeats.
                if (UIHelper.Instance.IsMultiWindowLayout && DefaultCurrentBookingFileTemplate != null
                    && this.SelectedTabIndex == AirPricingTabIndex && this.TabItemsCollection != null && this.TabItemsCollection.Count > selectedTabIndex
                    && !IsAirPricingTabOpenForFirstTime)
                {
                    IsAirPricingTabOpenForFirstTime = true;
                    this.TabItemsCollection[selectedTabIndex].RefreshAction?.Invoke(DefaultCurrentBookingFileTemplate);
                }
                foreach (var button in ButtonModelSelected)
                {
                    button.IsEnabled = true;
                }
            }

            else if (propertyChangedEventArgs.PropertyName.Equals("IsAutoRefresh"))
            {
                // The field is cleared directly rather than through the property, so the
                // IsRefreshRequiredOnFocus branch is not raised as well.
                if (IsAutoRefresh)
                {
                    this.isRefreshRequiredOnFocus = false;
                    foreach(var button in ButtonModelSelected)
                    {
                        button.IsEnabled = !this.isRefreshRequiredOnFocus;
                    }
                }
            }
            else if (propertyChangedEventArgs.PropertyName.Equals("IsRefreshRequiredOnFocus")) 
            {
                // Buttons are enabled when auto-refresh is on or no refresh is pending. Example:
                // auto-refresh off and a refresh pending gives false, disabling every button.
                foreach (var button in ButtonModelSelected)
                {
                    button.IsEnabled = this.IsAutoRefresh || !this.IsRefreshRequiredOnFocus;
                }
            }
        }
        /// <summary>
        /// Raised on any add, insert or removal so bindings recheck whether any tab is visible.
        /// </summary>
        private void TabItemsCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnPropertyChanged("SmartpanelVisibility");
        }
        /// <summary>
        /// Template application is blocked for the whole refresh. When
        /// OnRefreshOnlyUpdateSegmentsAndPassengers is on, no tab is refreshed and only the pending
        /// flag is cleared.
        /// </summary>
        private void RefreshGui()
        {
            this.canApplyTemplate = false;

            ITemplateModel currentBookingFileTemplate = this.CurrentBookingFileTemplate;
            if (!Settings.Default.OnRefreshOnlyUpdateSegmentsAndPassengers)
            {
                this.SetSelectedTemplate(ref currentBookingFileTemplate);

                // Built-in tabs with RefreshTabData get the booking file and the template; those
                // without it get RefreshAction instead.
                if (this.CanResetTab())
                {
                    if (this.TabItemsCollection[selectedTabIndex].RefreshTabData == null)
                    {
                        this.TabItemsCollection[selectedTabIndex].RefreshAction?.Invoke(currentBookingFileTemplate);
                    }
                    else
                    {
                        BookingFileDisplayedEventArgs eventArgs = new BookingFileDisplayedEventArgs
                        {
                            BookingFile = Plugin.CachedBookingFile ?? Plugin.BookingFile,
                        };

                        this.TabItemsCollection[selectedTabIndex].OnBookingFileDisplayed?.Invoke(eventArgs);
                        this.TabItemsCollection[selectedTabIndex].RefreshTabData?.Invoke(currentBookingFileTemplate);
                    }
                }
                else
                {
                    // For any other selected tab, every tab from position 4 onward that has a
                    // RefreshAction is refreshed. Example: with six tabs, tabs 4 and 5 are
                    // refreshed if they define the action.
                    this.TabItemsCollection.Skip(4).Where(t => t.RefreshAction != null).ToList().ForEach(t => t.RefreshAction(currentBookingFileTemplate));
                }
            }
           
            // Goes through the property, so the handler re-enables buttons.
            this.IsRefreshRequiredOnFocus = false;
            this.canApplyTemplate = true;
        }

        /// <summary>
        /// True when the selected tab's header matches one of the four built-in headers by ordinal
        /// comparison; SelectedTabIndex must be a valid position.
        /// </summary>
        private bool CanResetTab()
        {
            bool canResetTab = false;
            var tabHeader = this.TabItemsCollection[selectedTabIndex].Header;
            if (tabHeader.Equals(SmartpanelPlusResources.AIRSEARCH_TAB_HEADER) ||
                tabHeader.Equals(SmartpanelPlusResources.AIRPRICING_TAB_HEADER) ||
                tabHeader.Equals(SmartpanelPlusResources.EDIT_HEADER_LABEL) ||
                tabHeader.Equals(SmartpanelPlusResources.RAIL_HEADER_LABEL))
            {
                canResetTab = true;
            }

            return canResetTab;
        }

        /// <summary>
        /// Works on a deep copy so the caller's template is left as it was; the copy becomes
        /// CurrentTemplate at the end.
        /// </summary>
        private void UpdateSegmentsAndPassengers(
            ITemplateModel currentBookingFileTemplate, 
            bool updateSearchLegsAndPassengers,
            bool updatePricingLegsAndPassengers)
        {
            var template = currentBookingFileTemplate.DeepCopy<ITemplateModel>();
            CommonHelper.SetLocationsToClonedBookingFile(currentBookingFileTemplate, template);
            // The action is copied over from the source, so the copy calls the same search action.
            template.AirSearchAction = currentBookingFileTemplate.AirSearchAction;

            if (Plugin.CachedBookingFile != null)
            {
                //// If booking file is present enable air pricing tab
                var airPricingTab = this.TabItemsCollection.Where(m => m.Header.Equals(SmartpanelPlusResources.AIRPRICING_TAB_HEADER));

                if (airPricingTab.Any())
                {
                    // The pricing tab is enabled only when the cached booking file has air
                    // segments, and IsAirPricingEnabled mirrors that state.
                    airPricingTab.FirstOrDefault().IsEnabled = Plugin.CachedBookingFile.AirSegments.Any();
                    this.IsAirPricingEnabled = airPricingTab.FirstOrDefault().IsEnabled;
                }
            }

            if (Plugin.CachedBookingFile?.AirSegments != null
                && Plugin.CachedBookingFile.AirSegments.Any())
            {
                if (template?.AirSearchItinerary != null
                    && template.AirSearchItinerary.Any())
                {
                    var airSearchTab = this.TabItemsCollection.Where(
                        m => m.Header.Equals(SmartpanelPlusResources.AIRSEARCH_TAB_HEADER));

                    if (airSearchTab != null
                        && airSearchTab.Any())
                    {
                        // Asks the search plugin for its current data; the legs are used only if
                        // the result holds an AirSearchItinerary entry of type
                        // ObservableCollection<IAirLegModel>.
                        var airSearchData = CoreHelper.Instance.InvokePluginCommand("SMARTPANELPLUS_AIRSEARCH_DATA", null, null);

                        if (airSearchData != null
                            && airSearchData.Any()
                            && airSearchData.ContainsKey("AirSearchItinerary"))
                        {
                            var airSearch = airSearchData["AirSearchItinerary"];

                            var firstOrDefault = template.AirSearchItinerary.FirstOrDefault();

                            if (airSearch != null
                                && airSearch is ObservableCollection<IAirLegModel>
                                && firstOrDefault != null)
                            {
                                // The first template leg's time-of-day values are written onto
                                // every leg of the plugin's collection, changing those legs in
                                // place rather than the copied template.
                                var timeOfDay = firstOrDefault.TimeOfDay;

                                var selectedTimeOfDayValue = firstOrDefault.SelectedTimeOfDayValue;

                                var airSearchLegs = airSearchData["AirSearchItinerary"] as ObservableCollection<IAirLegModel>;

                                if (airSearchLegs != null)
                                {
                                    foreach (var itin in airSearchLegs)
                                    {
                                        itin.TimeOfDay = timeOfDay;

                                        itin.SelectedTimeOfDayValue = selectedTimeOfDayValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            this.CurrentTemplate = template;
        }

        /// <summary>
        /// Load saved templates (.bin) and add it to the drop down control
        /// </summary>
        private void LoadTemplates()
        {
            // Reads template files from disk only when the manager's list is empty; otherwise the
            // existing list is reused and the default selection is applied.
            if (!Templates.Any())
            {
                string folderPath = Path.Combine(UIHelper.Instance.LocalAppDataFolder.FullName,
                    Settings.Default.SmartPanelFolder).Normalize();

                if (Directory.Exists(folderPath))
                {
                    DirectoryInfo directory = new DirectoryInfo(folderPath);

                    foreach (FileInfo sfi in directory.GetFiles("*.bin"))
                    {
                        // The extension is stripped by replacing every occurrence of it with
                        // nothing; example: "Europe.bin" loads "Europe".
                        templateManager.LoadTemplate(sfi.Name.Replace(sfi.Extension.Normalize(), null));
                    }
                }

                // The placeholder is added at position 0 and also becomes the selected pair,
                // giving LoadDataContext a selection to start from.
                if (!Templates.Any(k => k.Key.Equals(SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM)))
                {
                    var blankTemplate = PnrAssistContainer.Instance.Resolve<ITemplateModel>();

                    this.selectedTemplate = new KeyValuePair<string, ITemplateModel>(
                    SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM,
                    blankTemplate);

                    this.Templates.Insert(0, this.selectedTemplate);
                }

                this.DeleteButtonVisibility = Visibility.Collapsed;
            }
            else
            {
                this.SetDefaultTemplate();
            }
        }

        /// <summary>
        /// Backs CanExecute of ApplyTemplateCommand.
        /// </summary>
        private bool CanApplyTemplate()
        {
            return this.canApplyTemplate;
        }

        private void ApplyTemplate()
        {
            if (this.canApplyTemplate)
            {
                // The template is loaded by the selected key, then may be replaced below by one
                // built from the booking file.
                this.CurrentTemplate = this.templateManager.LoadTemplate(this.selectedTemplate.Key);

                // Delete is shown only for a template that is neither the placeholder nor loaded
                // from policy. Every other case hides it.
                this.DeleteButtonVisibility =
                    this.selectedTemplate.Key != SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM
                    && this.selectedTemplate.Value?.LoadedFromPolicy != true
                        ? Visibility.Visible
                        : Visibility.Collapsed;

                // The placeholder (matched ignoring case) or a loaded template with an empty,
                // non-null itinerary falls back to the booking-file template. A null itinerary
                // keeps the loaded template.
                if ((!string.IsNullOrEmpty(this.selectedTemplate.Key) &&
                     this.selectedTemplate.Key.Equals(
                         SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM,
                         System.StringComparison.InvariantCultureIgnoreCase)) 
                         ||
                         (CurrentTemplate?.AirSearchItinerary != null && !CurrentTemplate.AirSearchItinerary.Any()))
                {
                    var currentBookingFileTemplate =
                        this.templateManager.GetCurrentBookingFileTemplate(
                            this.SelectedTemplate,
                            Plugin.CachedBookingFile ?? Plugin.BookingFile);

                    this.CurrentTemplate = currentBookingFileTemplate;
                }

                // Only the air search tab at position 0 receives the applied template.
                if (this.CurrentTemplate != null && this.TabItemsCollection.Any())
                {
                    BookingFileDisplayedEventArgs eventArgs = new BookingFileDisplayedEventArgs
                    {
                        BookingFile = Plugin.CachedBookingFile ?? Plugin.BookingFile,
                    };

                    this.TabItemsCollection[AirSearchTabIndex].OnBookingFileDisplayed?.Invoke(eventArgs);

                    this.TabItemsCollection[AirSearchTabIndex].RefreshTabData?.Invoke(this.CurrentTemplate);
                }

                this.EnableSelectedButton(true);
            }
        }

        private void EnableSelectedButton(bool isEnable)
        {
            if (this.ButtonModelSelected != null)
            {
                foreach (var button in this.ButtonModelSelected)
                {
                    button.IsEnabled = isEnable;
                }
            }
        }

        /// <summary>
        /// The manager shows the confirmation and reports whether the template was deleted; nothing
        /// changes if it was not.
        /// </summary>
        private void DeleteTemplate()
        {
            bool isDelet = this.templateManager.DeleteTemplate(
                this.SelectedTemplate,
                SmartpanelPlusResources.DELETE_TEMPLATE_CONFIRMATION_MESSAGE);

            if (isDelet)
            {
                // First throws if the placeholder entry is not in the list. The field is set
                // directly, so the notifications are raised by hand afterwards.
                this.selectedTemplate = this.Templates.First(x => x.Key == SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM);
                this.DeleteButtonVisibility = Visibility.Hidden;
                this.RefreshGui();
                this.OnPropertyChanged("Templates");
                this.OnPropertyChanged("SelectedTemplate");
            }
        }

        /// <summary>
        /// The dialog returns the saved name; a null name or one not in the list leaves the
        /// selection unchanged.
        /// </summary>
        private void SaveTemplate()
        {
            string filename = this.frameworkLogic.ShowSaveSettings(this, this.templateManager);

            if (filename != null && this.Templates.Any(x => x.Key == filename))
            {
                this.selectedTemplate = this.Templates.First(x => x.Key == filename);
                this.OnPropertyChanged("Templates");
                this.OnPropertyChanged("SelectedTemplate");
                this.DeleteButtonVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Takes the buttons from the tab at the selected index, which must exist. Save As shows
        /// only on position 0 and only when ShowTemplateSelector is set.
        /// </summary>
        private void SetTabItemButtons()
        {
            this.ButtonModelSelected = this.TabItemsCollection[this.SelectedTabIndex].ButtonsCollection;
            this.SaveAsButtonVisibility = Settings.Default.ShowTemplateSelector && this.SelectedTabIndex == 0;
        }

        /// <summary>
        /// Acts only when a refresh is pending and auto-refresh is off; otherwise the tab was
        /// already refreshed or nothing is owed.
        /// </summary>
        private void OnTabItemFocus()
        {  
            if (!this.IsRefreshRequiredOnFocus || this.IsAutoRefresh)
            {
                return;
            }

            // Clearing through the property raises the handler first, which re-enables the buttons
            // before the refresh runs.
            this.IsRefreshRequiredOnFocus = false;

            this.SetDefaultTemplate();
            this.RefreshSelectedTabItem();
        }

        /// <summary>
        /// Sends the booking file, then a freshly built booking-file template, to the tab at
        /// SelectedTabIndex.
        /// </summary>
        private void RefreshSelectedTabItem()
        {
            var selectedTab = this.TabItemsCollection[this.SelectedTabIndex];
            BookingFileDisplayedEventArgs eventArgs = new BookingFileDisplayedEventArgs
            {
                BookingFile = Plugin.CachedBookingFile ?? Plugin.BookingFile,
            };
            selectedTab.OnBookingFileDisplayed?.Invoke(eventArgs);
            selectedTab.RefreshTabData?.Invoke(this.CurrentBookingFileTemplate);
        }

        /// <summary>
        /// Through the ref argument the caller's template is replaced only when a policy-loaded
        /// template exists; on the placeholder path it stays as passed in.
        /// </summary>
        internal void SetSelectedTemplate(ref ITemplateModel currentBookingFileTemplate)
        {
            if (this.Templates.Any(x => x.Value.LoadedFromPolicy))
            {
                var policyLoadedTemplate = this.Templates.First(x => x.Value.LoadedFromPolicy);
                this.SelectedTemplate = policyLoadedTemplate.Value;
                currentBookingFileTemplate = this.SelectedTemplate;
            }
            else
            {
                var chooseTemplate = this.Templates.FirstOrDefault(x => x.Key == SmartpanelPlusResources.CHOOSE_TEMPLATE_LIST_ITEM);
                // Comparing with the default pair detects a missing placeholder, since
                // FirstOrDefault on key/value pairs returns that default instead of null.
                if (!default(KeyValuePair<string, ITemplateModel>).Equals(chooseTemplate))
                {
                    this.SelectedTemplate = chooseTemplate.Value;
                }
            }

            // Runs on both paths, so the delete button is hidden after every call.
            this.DeleteButtonVisibility = Visibility.Hidden;
        }
    }
}
