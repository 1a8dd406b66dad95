using System.ComponentModel;

namespace Fenvato.ClientProfileViewer.Models
{
    /// <summary>
    /// One line of a client file, with whether it is to be moved into the booking.
    /// </summary>
    public class LineClientFile : INotifyPropertyChanged
    {
        private bool move;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the text of the line.
        /// </summary>
        public string Line { get; set; }

        /// <summary>
        /// Gets or sets whether the line is to be moved into the booking.
        /// </summary>
        public bool Move
        {
            get { return move; }
            set
            {
                move = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Move"));
                }
            }
        }

        public override string ToString()
        {
            return Line;
        }
    }
}
