/*
 * Code-behind for a shell control whose left grid has hotels, rates and terminal rows and two
 * columns. On load it restores the saved window position and row heights, then reacts to
 * view-model changes by expanding or moving the rates view. It also raises or restores row minimum
 * heights when an info-message panel gains height. The minimum heights captured at initialization,
 * the isStateSaved flag and the isHRILoadedAfterClosing flag are shared across the handlers. Every
 * layout change ends by refreshing the ProportionalAndMinSizeBehavior attached to the grid, so its
 * limits track the new sizes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.Windows.Interop;
using Fenvato.Controls.Behaviors;
using Fenvato.Controls.Bootstrapping;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.ViewModels;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Views
{
  /// <summary>
  /// Interaction logic for ShellView.xaml
  /// </summary>
  public partial class ShellView : UserControl
  {
    /// <summary>
    /// Star proportions used when no saved rate and terminal heights exist, giving the rates row
    /// 3.5 parts to the terminal's 1.5.
    /// </summary>
    private static readonly GridLength DefaultRateListHeight = new GridLength(3.5, GridUnitType.Star);
    private static readonly GridLength DefaultTerminalHeight = new GridLength(1.5, GridUnitType.Star);
    /// <summary>
    /// Grid width in device-independent units; only crossing it in either direction switches the
    /// column proportions.
    /// </summary>
    private const int WideLayoutPoint = 1440;
    /// <summary>
    /// Win32 WM_SYSCOMMAND message and the SC_MAXIMIZE and SC_RESTORE command values for it.
    /// </summary>
    private const int WmSyscommand = 0x0112;
    private const int ScMaximize = 0xF030;
    private const int ScRestore = 0xF120;
    /// <summary>
    /// Share of the left grid height, in percent, given to the terminal row on expand and used as
    /// the drag floor.
    /// </summary>
    private const int MinTerminalPerc = 15;

    /// <summary>
    /// Win32 SendMessage via P/Invoke, used to restore a maximized window before setting its
    /// bounds.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    /// <summary>
    /// Looked up by name on load; its height drives the hotels and rates minimum-height
    /// adjustments.
    /// </summary>
    private FrameworkElement hotelsInfoMessagesContainer;
    /// <summary>
    /// Captured once in OnInitialized; a zero hotels value is read as "not initialized yet" by
    /// UpdateLeftGridProportionsAndRestrictions.
    /// </summary>
    private double defaultHotelsRowMinHeight;
    private double defaultRatesRowMinHeight;
    private double defaultTerminalRowMinHeight;
    /// <summary>
    /// Set on unload and cleared on load; while set, info messages no longer enlarge the hotels
    /// row.
    /// </summary>
    private bool isHRILoadedAfterClosing;
    /// <summary>
    /// Set when saved heights were restored or a splitter was dragged; while set, unload keeps the
    /// current row heights.
    /// </summary>
    private bool isStateSaved;
    /// <summary>
    /// Recomputed whenever the left grid resizes, then read during terminal splitter drags.
    /// </summary>
    private double lowestTerminalHeightCanBeDragged;

    private void OnInitialized(object sender, EventArgs e)
    {
      // Taken before any code changes the rows, so these are the declared minima that later resets
      // return to.
      this.defaultHotelsRowMinHeight = this.HotelsRow.MinHeight;
      this.defaultRatesRowMinHeight = this.RatesRow.MinHeight;
      this.defaultTerminalRowMinHeight = this.TerminalRow.MinHeight;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      var scrollViewerStylesResourceLocation = new Uri(
        "/Fenvato.Controls;component/Resources/Styles/ScrollViewerStyles.xaml", UriKind.Relative);
      var scrollViewerStylesResource = new ResourceDictionary { Source = scrollViewerStylesResourceLocation };
      Resources.MergedDictionaries.Add(scrollViewerStylesResource);

      // Constructed for its effect alone; no reference to the instance is kept here.
      new ShellFocusManager(
        this,
        TerminalViewModel,
        HotelsMapViewModel,
        BookingViewModel,
        TravelerInformationViewModel,
        HotelsViewModel,
        RatesViewModel,
        AdvertisementViewModel);

      var viewModel = this.DataContext as ShellViewModel;
      if (viewModel == null)
        return;

      // Removing before adding keeps repeated Loaded events from subscribing the handler twice.
      viewModel.PropertyChanged -= OnPropertyChanged;
      viewModel.PropertyChanged += this.OnPropertyChanged;
      this.RestoreWindowState(viewModel.InitialState);

      // Same test as in RestoreWindowState: only positive saved rate and terminal heights count as
      // restored state.
      if (viewModel?.InitialState != null && viewModel.InitialState.RateListHeight > 0 &&
          viewModel.InitialState.TerminalHeight > 0)
        isStateSaved = true;

      if (viewModel.IsFirstLoad)
        viewModel.IsFirstLoad = false;

      // Covers a flag already set before load, since OnPropertyChanged only sees later changes.
      if (viewModel.IsRatesAreaExpanded)
        ExpandRatesArea(viewModel);

      isHRILoadedAfterClosing = false;
      hotelsInfoMessagesContainer = VisualTreeHelperExtention.FindChildByName(this, "HotelInfoMessageGrid");
      if (hotelsInfoMessagesContainer != null)
        hotelsInfoMessagesContainer.SizeChanged += OnHotelsInfoMessagesContainerSizeChanged;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      if (hotelsInfoMessagesContainer != null)
        hotelsInfoMessagesContainer.SizeChanged -= OnHotelsInfoMessagesContainerSizeChanged;

      // Without saved or dragged state, rows fall back to fixed pixel heights equal to their
      // original minima.
      if (!isStateSaved)
      {
        HotelsRow.SetValue(RowDefinition.HeightProperty, new GridLength(defaultHotelsRowMinHeight, GridUnitType.Pixel));
        HotelsRow.SetValue(RowDefinition.MinHeightProperty, defaultHotelsRowMinHeight);

        RatesRow.SetValue(RowDefinition.MinHeightProperty, defaultRatesRowMinHeight);

        TerminalRow.SetValue(RowDefinition.HeightProperty,
          new GridLength(defaultTerminalRowMinHeight, GridUnitType.Pixel));
        TerminalRow.SetValue(RowDefinition.MinHeightProperty, defaultTerminalRowMinHeight);
      }

      // Stops info-message size changes from enlarging the hotels row until the view is loaded
      // again.
      isHRILoadedAfterClosing = true;
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // Only these two properties are handled; a false IsRatesAreaExpanded does nothing.
      if (sender is ShellViewModel viewModel && propertyChangedEventArgs.PropertyName == "IsRatesAreaExpanded")
      {
        if (viewModel.IsRatesAreaExpanded)
          ExpandRatesArea(viewModel);

        return;
      }

      if (sender is ShellViewModel shellViewModel && propertyChangedEventArgs.PropertyName == "IsHotelSelectedFromList")
      {
        if (shellViewModel.IsHotelSelectedFromList)
          ExpandRatesAreaAndMinHotelList(shellViewModel);
        else
          ExpandRatesAreaAndTravelerWindow(shellViewModel);
      }
    }

    private void ExpandRatesAreaAndTravelerWindow(ShellViewModel shellViewModel)
    {
      // Rates
      this.RatesViewModel.SetValue(Grid.RowProperty, 2);
      Grid.SetRowSpan(this.RatesViewModel, 1);
    }

    private void ExpandRatesAreaAndMinHotelList(ShellViewModel shellViewModel)
    {
      // Rates
      this.RatesViewModel.SetValue(Grid.RowProperty, 0);
      Grid.SetRowSpan(this.RatesViewModel, 3);
    }

    private void ExpandRatesArea(ShellViewModel viewModel)
    {
      // Example: hotels 300 with min 100, rates 400, terminal 100 gives restHeight 600. The
      // terminal target is (100+600+100)*15/100 = 120, so rates drops by 20 to 580.
      var restHeight = this.RatesRow.ActualHeight + this.HotelsRow.ActualHeight - this.HotelsRow.MinHeight;

      var terminalRowToOccupy = (this.HotelsRow.MinHeight + restHeight + this.TerminalRow.ActualHeight) * MinTerminalPerc / 100;
      restHeight -= terminalRowToOccupy - this.TerminalRow.ActualHeight;

      // calculating height through stars not to break star restrictions
      this.HotelsRow.Height = new GridLength(this.HotelsRow.MinHeight, GridUnitType.Star);
      this.RatesRow.Height = new GridLength(restHeight, GridUnitType.Star);
      // With a left grid 800 high, the terminal gets 800 - (100+580) = 120 stars. Hotels then sit
      // at their minimum and the terminal at 15%.
      var restHeightInStars = this.LeftGrid.ActualHeight - (this.HotelsRow.Height.Value + this.RatesRow.Height.Value);
      this.TerminalRow.Height = new GridLength(restHeightInStars, GridUnitType.Star);

      // the calculations should be refreshed not to break restrictions
      GetProportionalAndMinSizeBehavior(this.LeftGrid)?.Refresh();
      // Clearing the flag lets the next true assignment raise a change again; that false
      // notification is ignored by OnPropertyChanged.
      viewModel.IsRatesAreaExpanded = false;
    }

    private void OnGridSizeChanged(object sender, SizeChangedEventArgs e)
    {
      // The grid must have at least two column definitions.
      var grid = (Grid)sender;
      var horizontalSplitCol0 = grid.ColumnDefinitions[0];
      var horizontalSplitCol1 = grid.ColumnDefinitions[1];
      var behavior = GetProportionalAndMinSizeBehavior(grid);

      if (behavior != null)
      {
        if (e.WidthChanged)
        {
          // Going from 1400 to 1500 sets 985:930 stars, about 51% for the left column; dropping
          // back gives 68.65%.
          if (e.PreviousSize.Width <= WideLayoutPoint && e.NewSize.Width > WideLayoutPoint)
          {
            horizontalSplitCol0.Width = new GridLength(985, GridUnitType.Star);
            horizontalSplitCol1.Width = new GridLength(930, GridUnitType.Star);
            behavior.Refresh();
          }

          if (e.PreviousSize.Width > WideLayoutPoint && e.NewSize.Width <= WideLayoutPoint)
          {
            horizontalSplitCol0.Width = new GridLength(0.6865, GridUnitType.Star);
            horizontalSplitCol1.Width = new GridLength(0.3135, GridUnitType.Star);
            behavior.Refresh();
          }
        }

        if (e.HeightChanged)
          UpdateLeftGridProportionsAndRestrictions();

        // Runs after any size change, even when a width crossing already refreshed.
        behavior.Refresh();
      }
    }

    private void RestoreWindowState(HotelRetailState savedState)
    {
      var behavior = GetProportionalAndMinSizeBehavior(LeftGrid);
      this.RestoreWindowSize(savedState);
      // Example: rows totalling 900 with saved rates 450 and terminal 150 leave hotels 300, giving
      // stars of 300:450:150.
      if (savedState != null && savedState.RateListHeight > 0 && savedState.TerminalHeight > 0)
      {
        var hotelsHeight = HotelsRow.ActualHeight + RatesRow.ActualHeight + TerminalRow.ActualHeight -
                           savedState.RateListHeight - savedState.TerminalHeight;

        // Every row is first turned into stars of its current actual height, so any row not set
        // below keeps its share.
        foreach (var definition in LeftGrid.RowDefinitions)
          definition.Height = new GridLength(definition.ActualHeight, GridUnitType.Star);

        var rateListHeight = savedState.RateListHeight > 0 ? savedState.RateListHeight : 0.1;
        var terminalHeight = savedState.TerminalHeight > 0 ? savedState.TerminalHeight : 0.1;
        // Falls back to 0.1 when the saved heights exceed the current total, for example before
        // layout when actual heights are 0.
        hotelsHeight = hotelsHeight > 0 ? hotelsHeight : 0.1;

        RatesRow.Height = new GridLength(rateListHeight, GridUnitType.Star);
        TerminalRow.Height = new GridLength(terminalHeight, GridUnitType.Star);
        HotelsRow.Height = new GridLength(hotelsHeight, GridUnitType.Star);
      }
      else
      {
        RatesRow.Height = DefaultRateListHeight;
        TerminalRow.Height = DefaultTerminalHeight;
      }

      // Enabled only after the heights are set, so the behavior starts from the restored
      // proportions.
      behavior?.Enable();
    }

    private static ProportionalAndMinSizeBehavior GetProportionalAndMinSizeBehavior(Grid grid)
    {
      // Returns the first attached behavior of this type, or null, which every caller handles with
      // ?.
      return Interaction.GetBehaviors(grid).OfType<ProportionalAndMinSizeBehavior>().FirstOrDefault();
    }

    private void RestoreWindowSize(HotelRetailState savedWindowState)
    {
      // Null while the control is not hosted in a window; the size is then left alone.
      var window = Window.GetWindow(this);

      if (window == null)
        return;

      // Null when there is no saved state or it lacks a "MainWindowState" entry.
      var state = savedWindowState?.WindowStates.ContainsKey("MainWindowState") == true
        ? savedWindowState.WindowStates["MainWindowState"]
        : null;
      // A saved maximized flag wins over any saved coordinates.
      if (state?.WindowIsMaximized == true)
      {
        window.WindowState = WindowState.Maximized;

        return;
      }

      // All four coordinates must be numbers; otherwise control falls through to maximizing.
      if (state != null &&
          !double.IsNaN(state.WindowX) && !double.IsNaN(state.WindowY) &&
          !double.IsNaN(state.WindowHeight) && !double.IsNaN(state.WindowWidth))
      {
        /* Restore maximized window to normal state, otherwise Left, Top, Width and Height properties are ignored */
        var hwnd = new WindowInteropHelper(window).Handle;
        SendMessage(hwnd, WmSyscommand, (IntPtr)ScRestore, (IntPtr)32);

        window.WindowState = WindowState.Normal;
        window.Left = state.WindowX;
        window.Top = state.WindowY;
        window.Width = state.WindowWidth;
        window.Height = state.WindowHeight;

        return;
      }

      // Reached with no saved entry or with NaN coordinates.
      window.WindowState = WindowState.Maximized;
    }

    private void OnHotelsInfoMessagesContainerSizeChanged(object sender, SizeChangedEventArgs args)
    {
      this.UpdateLeftGridProportionsAndRestrictions();
    }

    private void UpdateLeftGridProportionsAndRestrictions()
    {
      // Complex logic to keep proportions for left grid.
      // Is shouldn't be necessary to include this functionality to ProportionalAndMinSizeBehavior,
      // since it will break the algorithm generality.
      //
      // In short:
      // This logic detects if HotelsInfoMessages are shown when ShellView loaded.
      // If HotelsInfoMessages were shown, then left grid proportions are changed, since we now have fixed size for
      // HotelsList that shows HotelsInfoMessages.
      // Since HotelsInfoMessages and HotelsList could be closed during one session, there are few checks to
      // make sure that this logic will not break left grid when left grid changes its height (usually when window
      // is resizing).

      // don't change proportions and restrictions when ShellView is not loaded yet
      if (this.defaultHotelsRowMinHeight == 0)
        return;

      // Messages count only while they have height and the view has not been unloaded since it
      // loaded.
      if (this.hotelsInfoMessagesContainer?.ActualHeight > 0 && !this.isHRILoadedAfterClosing)
        this.SetRestrictionsForLeftGridWithInfoMessages();
      else
      {
        this.HotelsRow.MinHeight = this.defaultHotelsRowMinHeight;
        this.RatesRow.MinHeight = this.defaultRatesRowMinHeight;
      }

      GetProportionalAndMinSizeBehavior(this.LeftGrid)?.Refresh();
    }

    private void SetRestrictionsForLeftGridWithInfoMessages()
    {
      // don't change proportions and restrictions when information messages are not shown
      if (this.hotelsInfoMessagesContainer == null || this.hotelsInfoMessagesContainer.ActualHeight <= 0)
        return;

      var hotelsInfoMessagesHeight = this.hotelsInfoMessagesContainer.ActualHeight;
      // Example: hotels min 200, messages 60 and hotels actual 230 give delta 30. Hotels min
      // becomes 260 and rates min drops by 60.
      var delta = this.defaultHotelsRowMinHeight + hotelsInfoMessagesHeight - this.HotelsRow.ActualHeight;

      /* change restrictions (MinHeight) for rows */
      this.HotelsRow.MinHeight = this.defaultHotelsRowMinHeight + hotelsInfoMessagesHeight;
      // Lowering rates by the same amount keeps the sum of both minima unchanged.
      this.RatesRow.MinHeight = this.defaultRatesRowMinHeight - hotelsInfoMessagesHeight;

      if (delta > 0)
      {
        /* if only proportions are changed, height of hotelsRow doesn't change.
         * to avoid exceeding the minimum height for the panel we have to reserve some space */
        var newHeightForRatesAreaPanel = this.RatesRow.ActualHeight - delta;
        // When delta is positive, the hotels row grows to its new minimum in pixels and the rates
        // row shrinks by delta pixels.
        this.HotelsRow.SetValue(RowDefinition.HeightProperty, new GridLength(this.HotelsRow.MinHeight, GridUnitType.Pixel));
        this.RatesRow.SetValue(RowDefinition.HeightProperty, new GridLength(newHeightForRatesAreaPanel, GridUnitType.Pixel));
      }
    }

    private void OnManualDragCompleted(object sender, DragCompletedEventArgs e)
    {
      // Records the drag in the view model and marks state saved, so unload keeps the dragged
      // heights.
      var viewModel = this.DataContext as ShellViewModel;
      if (viewModel != null)
        viewModel.IsManuallyDragged = true;

      this.isStateSaved = true;
      // Marked handled so the drag-completed event does not bubble further.
      e.Handled = true;
    }

    private void LeftGrid_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      // Example: a grid 800 high gives 120, minus splitters of 5 and 3, so the floor is 112.
      this.lowestTerminalHeightCanBeDragged =
        this.LeftGrid.ActualHeight * MinTerminalPerc / 100 -
        this.TerminalViewGridSplitter.ActualHeight -
        this.RatesViewGridSplitter.ActualHeight; // color line above the rates area
    }

    private void TerminalViewGridSplitter_DragDelta(object sender, DragDeltaEventArgs e)
    {
      // Once the terminal row drops below the floor, its MinHeight is raised to the floor, which
      // stops further shrinking.
      if (this.TerminalRow.Height.Value < this.lowestTerminalHeightCanBeDragged)
      {
        this.TerminalRow.MinHeight = this.lowestTerminalHeightCanBeDragged; // to stop dragging
        GetProportionalAndMinSizeBehavior(this.LeftGrid)?.Refresh(); // to not allow window resizing
      }
    }
  }
}
