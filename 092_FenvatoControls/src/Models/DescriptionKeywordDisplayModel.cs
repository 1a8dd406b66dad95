/*
 * Wraps a HotelDescriptionType for display and exposes its number (plain and zero-padded),
 * keyword, display name and description as read-only strings. It also holds two flags, Visited and
 * Selected, that a view can bind to. Their setters raise PropertyChanged only when the value
 * really changes.
 */
namespace Fenvato.Controls.Models
{
    using System.ComponentModel;

    using Fenvato.Core.Domain;

    public class DescriptionKeywordDisplayModel : INotifyPropertyChanged
    {
        private bool visited;

        private bool selected;

        public DescriptionKeywordDisplayModel(HotelDescriptionType hotelDescription)
        {
            this.HotelDescription = hotelDescription;
        }

        private HotelDescriptionType HotelDescription { get; }

        public string Number => this.HotelDescription.Number.ToString();

        /// <summary>
        /// PadLeft only adds zeros up to two characters, so 7 becomes "07" while 123 stays "123".
        /// </summary>
        public string NumberPadLeft2 => this.HotelDescription.Number.ToString().PadLeft(2, '0');

        public string Keyword => this.HotelDescription.Keyword;

        public string KeywordDisplay => this.HotelDescription.DisplayName;

        public string Description => this.HotelDescription.Description;

        public bool Visited
        {
            get => this.visited;

            set
            {
                if (Equals(this.visited, value))
                {
                    return;
                }

                this.visited = value;
                this.OnPropertyChanged("Visited");
            }
        }

        public bool Selected
        {
            get => this.selected;

            set
            {
                if (Equals(this.selected, value))
                {
                    return;
                }
                this.selected = value;
                this.OnPropertyChanged("Selected");
            }
        }

        /// <summary>
        /// Goes through the Visited setter so the change notification fires, and a second call
        /// after the item is already visited raises nothing.
        /// </summary>
        public void SetVisited()
        {
            this.Visited = true;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// The field target puts NonSerialized on the event's backing field, so subscribers are
        /// left out when the object is serialized.
        /// </summary>
        [field: System.NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy means a handler removed on another thread between the null check and
            // the call cannot cause a NullReferenceException.
            var handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
