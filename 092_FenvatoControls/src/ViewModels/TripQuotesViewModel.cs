/*
 * Keeps a view-bound list of trip quote display models in step with trip quote change messages
 * from the event aggregator, and exposes visibility and selection-based flags for a trip quotes
 * view. Add and Remove messages go through AddTripQuote and RemoveTripQuote, which share one lock,
 * build display models with the factory and change the collection through the dispatcher service.
 * Each change to the collection runs SelectionChanged, which recomputes the all-selected, booking
 * and deletion flags. Book publishes a booking message for the single selected quote and then
 * hides the view. RemoveSelected hands the selected quotes to the search service; in this class
 * the list itself shrinks only in RemoveTripQuote.
 */
namespace Fenvato.Controls.ViewModels {
  using Fenvato.Controls.Events;
  using Fenvato.Controls.Events.ViewModelEvents;
  using Fenvato.Controls.Factories.Interfaces;
  using Fenvato.Controls.Models;
  using Fenvato.Controls.Services.ApplicationDispatcher;
  using Fenvato.Core.Domain;
  using Fenvato.Core.Events;
  using TripQuoteChangedEvent = Fenvato.Controls.Events.ViewModelEvents.TripQuoteChangedEvent;
  using Fenvato.Core.Services;
  using Fenvato.DataServices.NewSearchBookService.Search;

  using Caliburn.Micro;

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Linq;

  /// <summary>
  /// Handles search-started and open messages to hide or show the view, and trip quote change
  /// messages to add or remove list entries.
  /// </summary>
  public class TripQuotesViewModel : IHandle<HotelsSearchStartedEvent>, IHandle<OpenTripQuotesEvent>, INotifyPropertyChanged,
                                     IHandle<TripQuoteChangedEvent> {
    #region Fields

    private readonly ITripQuoteDisplayFactory tripQuoteDisplayFactory;

    private readonly ISearchService searchService;

    private readonly IApplicationDispatcherService applicationDispatcherService;

    private readonly ILoggingService loggingService;

    private readonly IEventAggregator eventAggregator;

    /// <summary>
    /// Serialises AddTripQuote and RemoveTripQuote, so one call's duplicate check and add or remove
    /// cannot interleave with another call's.
    /// </summary>
    private readonly object locker = new object();

    #endregion

    #region Ctor

    /// <summary>Initializes a new instance of the <see cref="TripQuotesViewModel"/> class.</summary>
    public TripQuotesViewModel(IEventAggregator eventAggregator,
                               ITripQuoteDisplayFactory tripQuoteDisplayFactory,
                               ISearchService searchService,
                               IApplicationDispatcherService applicationDispatcherService,
                               ILoggingService loggingService) {
      this.eventAggregator = eventAggregator;
      this.tripQuoteDisplayFactory = tripQuoteDisplayFactory;
      this.searchService = searchService;
      this.applicationDispatcherService = applicationDispatcherService;
      this.loggingService = loggingService;
      // Hooked before subscribing, so every add or remove, including those made later through the
      // dispatcher, refreshes the flags.
      this.TripQuotes.CollectionChanged += (sender, args) => { this.SelectionChanged(); };
      // Subscribing comes last, after every field is assigned, because handlers may run from this
      // point on.
      this.eventAggregator.Subscribe(this);
    }

    #endregion

    #region Properties

    /// <summary>Gets the amount of trip quotes.</summary>
    public int QuotesCount => this.TripQuotes?.Count ?? 0;

    private bool isVisible;

    /// <summary>Gets or sets a value indicating whether is visible.</summary>
    public bool IsVisible {
      get { return this.isVisible; }
      set {
        // Returning early on an equal value means that when SelectionChanged reassigns all three
        // flags, only flags whose value actually changed raise PropertyChanged.
        if (Equals(this.isVisible, value)) {
          return;
        }

        this.isVisible = value;
        this.OnPropertyChanged(nameof(this.IsVisible));
      }
    }

    private bool allQuotesAreSelected;

    /// <summary>Gets or sets a value indicating whether all quotes are selected.</summary>
    public bool AllQuotesAreSelected {
      get { return this.allQuotesAreSelected; }
      set {
        if (Equals(this.allQuotesAreSelected, value)) {
          return;
        }

        this.allQuotesAreSelected = value;
        this.OnPropertyChanged(nameof(this.AllQuotesAreSelected));
      }
    }

    private bool bookingIsAllowed;

    /// <summary>Gets or sets a value indicating whether booking is allowed.</summary>
    public bool BookingIsAllowed {
      get { return this.bookingIsAllowed; }
      set {
        if (Equals(this.bookingIsAllowed, value)) {
          return;
        }

        this.bookingIsAllowed = value;
        this.OnPropertyChanged(nameof(this.BookingIsAllowed));
      }
    }

    private bool deletionIsAllowed;

    /// <summary>Gets or sets a value indicating whether deletion is allowed.</summary>
    public bool DeletionIsAllowed {
      get { return this.deletionIsAllowed; }
      set {
        if (Equals(this.deletionIsAllowed, value)) {
          return;
        }

        this.deletionIsAllowed = value;
        this.OnPropertyChanged(nameof(this.DeletionIsAllowed));
      }
    }

    /// <summary>Gets the list of trip quotes.</summary>
    public ObservableCollection<TripQuoteDisplayModel> TripQuotes { get; } = new ObservableCollection<TripQuoteDisplayModel>();

    #endregion

    #region Methods

    /// <summary>In case of one trip quote selected, booking window is being opened.</summary>
    public void Book() {
      this.loggingService.LogInfo();

      // The query is deferred, so Count and First each enumerate the collection again.
      var selectedTripQuotes = this.TripQuotes.Where(t => t.IsSelected);

      // Zero or several selected quotes do nothing, which is the same rule BookingIsAllowed uses.
      if (selectedTripQuotes.Count() != 1) {
        return;
      }

      var tripQuote = selectedTripQuotes.First();

      this.loggingService.LogInfo($"{nameof(BookingWindowOpenExtendedEvent)} has been PublishOnUIThread");

      this.eventAggregator.PublishOnUIThread(
        new BookingWindowOpenExtendedEvent(tripQuote.RateInfo, tripQuote.Hotel, tripQuote.CheckinDate, tripQuote.CheckoutDate));

      // Runs only after the booking message has been published.
      this.Close();
    }

    ///<summary>Closes the window.</summary>
    public void Close() {
      this.loggingService.LogInfo();
      this.IsVisible = false;
    }

    /// <summary>Hides trip quotes view.</summary>
    public void Handle(HotelsSearchStartedEvent message) {
      this.loggingService.LogInfo($"{nameof(HotelsSearchStartedEvent)}");
      this.IsVisible = false;
    }

    /// <summary>
    /// Opens a trip quotes view.
    /// </summary>
    /// <param name="message">
    /// a <see cref="OpenTripQuotesEvent"/> event.
    /// </param>
    public void Handle(OpenTripQuotesEvent message) {
      this.loggingService.LogInfo($"{nameof(OpenTripQuotesEvent)}");
      this.IsVisible = true;
    }

    /// <summary>Removes trip quotes which are selected.</summary>
    public void RemoveSelected() {
      this.loggingService.LogInfo();
      // Each selected display model is cast back to TripQuote, because the search service takes
      // domain quotes.
      var listTripQuotesToRemove = this.TripQuotes
                                      .Where(t => t.IsSelected)
                                      .Select(t => (TripQuote)t)
                                      .ToList();
      // The service is not called when nothing is selected.
      if (listTripQuotesToRemove.Any()) {
        this.searchService.RemoveFromTripQuote(listTripQuotesToRemove);
      }
    }

    /// <summary>
    /// Sets IsSelected property of every triop quote to selected.
    /// </summary>
    /// <param name="selected">check if is selected</param>
    public void UpdateSelection(bool selected) {
      this.loggingService.LogInfo($"{nameof(selected)}: {selected}");

      // Marks every quote with the same value; with three quotes, passing true selects all three.
      foreach (var tq in this.TripQuotes) {
        tq.IsSelected = selected;
      }
    }

    /// <summary>
    /// Checks properties that depend on the selection.
    /// </summary>
    public void SelectionChanged() {
      this.loggingService.LogInfo();

      // All returns true on an empty list, so the Any check stops an empty list from counting as
      // all selected. For example, with two quotes and one selected, this is false, booking is
      // true and deletion is true.
      this.AllQuotesAreSelected = this.TripQuotes.Any() && this.TripQuotes.All(t => t.IsSelected);
      this.BookingIsAllowed = this.TripQuotes.Count(t => t.IsSelected) == 1;
      this.DeletionIsAllowed = this.TripQuotes.Any(t => t.IsSelected);
    }

    ///<summary>Handles <see cref="TripQuoteAction"/>.</summary>
    /// <param name="message">the <see cref="TripQuoteChangedEvent"/> message.</param>
    public void Handle(TripQuoteChangedEvent message) {
      this.loggingService.LogInfo($"{nameof(TripQuoteChangedEvent)}. Action: {message.Action}");
      switch (message.Action) {
      case TripQuoteAction.Add:
        // A null item list is skipped, and each item is added separately through AddTripQuote.
        message.NewItems?.ToList().ForEach(this.AddTripQuote);
        break;

      case TripQuoteAction.Remove:
        message.OldItems?.ToList().ForEach(this.RemoveTripQuote);
        break;

      // These actions are accepted and ignored; only a value outside every listed case throws.
      case TripQuoteAction.Replace:
      case TripQuoteAction.Move:
      case TripQuoteAction.Reset:
      case TripQuoteAction.Update:
        break;

      default:
        throw new ArgumentOutOfRangeException();
      }
    }

    ///<summary>Handles adding <see cref="TripQuote"/>.</summary>
    /// <param name="newTq">the <see cref="TripQuote"/> item.</param>
    private void AddTripQuote(TripQuote newTq) {
      this.loggingService.LogInfo(null, newTq);
      lock (this.locker) {
        // The first duplicate check compares domain quotes, so a known quote returns before the
        // hotel details call.
        if (this.TripQuotes.Any(t => ((TripQuote)t).Equals(newTq))) {
          return;
        }

        // Blocks on the asynchronous hotel details update while still holding the lock, so
        // LoadedHotels is read only after that update has finished.
        this.searchService.UpdateHotelDetails(newTq.Hotel).GetAwaiter().GetResult();
        if (this.searchService.LoadedHotels != null && this.searchService.LoadedHotels.Any()) {
          // Finds the loaded entry whose hotel id matches the incoming quote; the Value check
          // below covers the case where no entry matches.
          var loadedHotelInfo = this.searchService.LoadedHotels.Where(x => x.Value.HotelId.Equals(newTq.Hotel.HotelId))
                                    .FirstOrDefault();
          if (loadedHotelInfo.Value != null && loadedHotelInfo.Value.Contact != null) {
            // Only the address is copied onto the incoming quote's hotel contact, and before the
            // display model is built, so the model is created with it.
            newTq.Hotel.Contact.Address = loadedHotelInfo.Value.Contact.Address;
          }
        }

        var newTripQuote = this.tripQuoteDisplayFactory.CreateTripQuoteDisplayModel(newTq);
        // A second check compares display models, because the factory's model may count as equal
        // to an existing entry even when the domain quote did not.
        if (!this.TripQuotes.Any(tq => newTripQuote.Equals(tq))) {
          // The add runs through the dispatcher service, and the CollectionChanged event it raises
          // there runs SelectionChanged.
          this.applicationDispatcherService.Invoke(() => { this.TripQuotes.Add(newTripQuote); });
        }
      }
    }

    ///<summary>Handles removing <see cref="TripQuote"/>.</summary>
    /// <param name="oldTq">the <see cref="TripQuote"/> item.</param>
    private void RemoveTripQuote(TripQuote oldTq) {
      this.loggingService.LogInfo(null, oldTq);
      lock (this.locker) {
        // A new display model is built only for comparison, so finding the entry depends on
        // display model equality.
        var oldTripQuote = this.tripQuoteDisplayFactory.CreateTripQuoteDisplayModel(oldTq);
        var  tripQuoteToRemove = this.TripQuotes.FirstOrDefault(tq => oldTripQuote.Equals(tq));
        if (tripQuoteToRemove != null) {
          // Removes the existing instance found in the list, not the temporary model built for
          // comparison.
          this.applicationDispatcherService.Invoke(() => { this.TripQuotes.Remove(tripQuoteToRemove); });
        }
      }
    }
    #endregion

    #region Implementation of INotifyPropertyChanged

    ///<summary>Property Changed Event</summary>
    public event PropertyChangedEventHandler PropertyChanged;

    ///<summary>OnPropertyChanged</summary>
    public virtual void OnPropertyChanged(string propertyName) {
      // Copying the handler to a local means a listener that unsubscribes between the null check
      // and the call cannot make the invoke fail.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion
  }
}
