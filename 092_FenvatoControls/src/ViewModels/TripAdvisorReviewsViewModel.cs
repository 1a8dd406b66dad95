/*
 * Loads TripAdvisor reviews for a hotel when an OpenTripAdvisorReviews message arrives through the
 * Caliburn.Micro event aggregator, and exposes them to a view through properties that raise change
 * notifications. Handle passes the message data to SetProperty. SetProperty fetches the reviews,
 * turns each one into a display model, sets visibility from how many there are, and publishes
 * TripAdvisorReviewsReceived. Close hides the panel, and Expand toggles the expanded state of one
 * review.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Controls.Events.ViewModelEvents;
using Fenvato.Controls.Factories;
using Fenvato.Controls.Models;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Services;

namespace Fenvato.Controls.ViewModels
{
    public class TripAdvisorReviewsViewModel : IHandle<OpenTripAdvisorReviews>, INotifyPropertyChanged
    {
        private readonly TripAdvisorReviewDisplayFactory tripAdvisorReviewDisplayFactory;
        private readonly IEventAggregator eventAggregator;
        private readonly IHotelDataService hotelDataService;
        private readonly ILoggingService loggingService;

        public TripAdvisorReviewsViewModel(
            TripAdvisorReviewDisplayFactory tripAdvisorReviewDisplayFactory,
            IEventAggregator eventAggregator,
            IHotelDataService hotelDataService,
            ILoggingService loggingService)
        {
            this.tripAdvisorReviewDisplayFactory = tripAdvisorReviewDisplayFactory;
            this.eventAggregator = eventAggregator;
            this.hotelDataService = hotelDataService;
            this.loggingService = loggingService;
            // Subscribing here is what makes the aggregator call Handle when
            // OpenTripAdvisorReviews is published.
            this.eventAggregator.Subscribe(this);
        }

        /// <summary>
        /// SetProperty sets this to false and then to true, so every load raises a change
        /// notification even when the value was already true.
        /// </summary>
        private bool scrollToTop;
        public bool ScrollToTop
        {
            get { return scrollToTop; }
            set
            {
                if (Equals(scrollToTop, value))
                {
                    return;
                }
                scrollToTop = value;
                OnPropertyChanged("ScrollToTop");
            }
        }

        private string hotelName;
        public string HotelName
        {
            get { return hotelName; }
            set
            {
                if (string.Equals(hotelName,value,StringComparison.Ordinal))
                {
                    return;
                }
                hotelName = value;
                OnPropertyChanged("HotelName");
            }
        }


        private List<TripAdvisorReviewDisplayModel> reviewList;

        public List<TripAdvisorReviewDisplayModel> ReviewList
        {
            get { return reviewList; }
            set
            {
                // Equality is by reference, so assigning a new list with the same contents still
                // notifies, but changing the current list in place raises nothing.
                if (ReferenceEquals(reviewList, value))
                {
                    return;
                }

                reviewList = value;
                // ReviewCount is computed from ReviewList and has no setter, so its notification
                // has to be raised here or bindings to the count would show an old value.
                OnPropertyChanged("ReviewCount");
                OnPropertyChanged("ReviewList");
            }
        }

        /// <summary>
        /// A null list counts as zero, which is what a failed load leaves behind.
        /// </summary>
        public int ReviewCount => ReviewList?.Count ?? 0;

        private bool isVisible;

        public bool IsVisible
        {
            get { return isVisible; }
            set
            {
                if (Equals(isVisible, value))
                {
                    return;
                }
                isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }


        public void SetProperty(IHotelIdentifier hotelIdentifier, string hotelName, string tripAdvisorPropertyId)
        {
            loggingService.LogInfo($"Hotel: {hotelIdentifier}; Hotel Name: {hotelName}; tripAdvisorPropertyId {tripAdvisorPropertyId}");
            ScrollToTop = false;
            this.HotelName = hotelName;

            // If the fetch throws, the error is logged and shown through
            // TerminalErrorMessageEvent, and the method carries on with a null result. ReviewList
            // then becomes null, the panel is hidden, and TripAdvisorReviewsReceived is still
            // published with a count of 0.
            List<Core.Services.Interfaces.ITripAdvisorReview> trReviews;
            try
            {
                trReviews = hotelDataService.GetTripAdvisorReviews(hotelIdentifier, tripAdvisorPropertyId);
            }
            catch (Exception exception)
            {
                loggingService.LogError(exception);
                trReviews = null;
                loggingService.LogInfo("TerminalErrorMessageEvent has been PublishOnUIThread: Loading TripAdvisor reviews failed");
                eventAggregator.PublishOnUIThread(new TerminalErrorMessageEvent("Loading TripAdvisor reviews failed."));
            }

            // The null-conditional keeps a failed fetch as a null list rather than an empty one.
            this.ReviewList = trReviews?.Select(t => tripAdvisorReviewDisplayFactory.Create(t)).ToList();

            ScrollToTop = true;

            // For example, three reviews make the panel visible, while an empty or null list hides
            // it.
            this.IsVisible = this.ReviewCount > 0;
            

            loggingService.LogInfo("TripAdvisorReviewsReceived has been PublishOnUIThread");
            this.eventAggregator.PublishOnUIThread(new TripAdvisorReviewsReceived(hotelName, tripAdvisorPropertyId, this.ReviewCount));

        }

        public void Close()
        {
            loggingService.LogInfo();
            this.IsVisible = false;
        }

        public void Handle(OpenTripAdvisorReviews message)
        {
            loggingService.LogInfo("OpenTripAdvisorReviews");
            SetProperty(message.HotelIdentifier, message.HotelName, message.TripAdvisorPropertyId);
        }

        public void Expand(object sender)
        {
            loggingService.LogInfo();
            // Any sender that is not a TripAdvisorReviewDisplayModel is ignored.
            if (sender is TripAdvisorReviewDisplayModel review)
            {
                review.IsExpanded = !review.IsExpanded;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
