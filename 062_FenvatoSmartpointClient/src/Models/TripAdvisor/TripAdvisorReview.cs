/*
 * Adapts a TripAdvisorEntity to ITripAdvisorReview. The class derives from the entity type and can
 * be built by copying the seven members of another entity. It implements each interface member
 * explicitly by forwarding to the inherited base member.
 */
using Fenvato.Core.Services.Interfaces;
using Fenvato.TripAdvisor.JsonClient.Entities;

namespace Fenvato.SmartpointClient.Models.TripAdvisor
{
    public class TripAdvisorReview : TripAdvisorEntity, ITripAdvisorReview
    {
        public TripAdvisorReview()
        {
            
        }

        /// <summary>
        /// Copies the values one by one, so later changes to the source entity are not reflected
        /// here; a null entity throws NullReferenceException on the first read.
        /// </summary>
        public TripAdvisorReview(TripAdvisorEntity entity)
        {
            this.Id = entity.Id;
            this.location_id = entity.location_id;
            this.published_date = entity.published_date;
            this.rating = entity.rating;
            this.ratingImageUrl = entity.ratingImageUrl;
            this.text = entity.text;
            this.title = entity.title;
        }

        /// <summary>
        /// Because the implementation is explicit, these members are visible only through the
        /// interface type; reads and writes go straight to the base storage, so both views always
        /// agree.
        /// </summary>
        string ITripAdvisorReview.Id
        {
            get => base.Id;
            set => base.Id = value;
        }

        string ITripAdvisorReview.location_id
        {
            get => base.location_id;
            set => base.location_id = value;
        }

        string ITripAdvisorReview.published_date
        {
            get => base.published_date;
            set => base.published_date = value;
        }

        string ITripAdvisorReview.rating
        {
            get => base.rating;
            set => base.rating = value;
        }

        string ITripAdvisorReview.ratingImageUrl
        {
            get => base.ratingImageUrl;
            set => base.ratingImageUrl = value;
        }

        string ITripAdvisorReview.text
        {
            get => base.text;
            set => base.text = value;
        }

        string ITripAdvisorReview.title
        {
            get => base.title;
            set => base.title = value;
        }
    }
}
