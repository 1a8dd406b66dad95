using System.Windows;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for setting values of Hotel column
    /// </summary>
    public class HotelColumnSettings
    {
        /// <summary>
        /// Set or Get Hotel column name display
        /// </summary>
        public bool HotelName
        {
            // Each column flag maps to its own ShowHotel key in the user settings and is read
            // fresh on every get.
            get { return Properties.Settings.Default.ShowHotelName; }
            // Saves at once, so the column choice is kept for the next session without a separate
            // save call.
            set { Properties.Settings.Default.ShowHotelName = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column rating display
        /// </summary>
        public bool Rating
        {
            get { return Properties.Settings.Default.ShowHotelRating; }
            set { Properties.Settings.Default.ShowHotelRating = value; Properties.Settings.Default.Save();  }
        }

        /// <summary>
        /// Set or Get Hotel column chain display
        /// </summary>
        public bool Chain
        {
            get { return Properties.Settings.Default.ShowHotelChain; }
            set { Properties.Settings.Default.ShowHotelChain = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column chain code display
        /// </summary>
        public bool ChainCode
        {
            get { return Properties.Settings.Default.ShowHotelChainCode; }
            set { Properties.Settings.Default.ShowHotelChainCode = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column distance display
        /// </summary>
        public bool Distance
        {
            get { return Properties.Settings.Default.ShowHotelDistance; }
            set { Properties.Settings.Default.ShowHotelDistance = value; Properties.Settings.Default.Save();  }
        }

        /// <summary>
        /// Set or Get Hotel column max price display
        /// </summary>
        public bool MaxPrice
        {
            get { return Properties.Settings.Default.ShowHotelMaxPrice; }
            set { Properties.Settings.Default.ShowHotelMaxPrice = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column min price display
        /// </summary>
        public bool MinPrice
        {
            get { return Properties.Settings.Default.ShowHotelMinPrice; }
            set { Properties.Settings.Default.ShowHotelMinPrice = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column address display
        /// </summary>
        public bool Address
        {
            get { return Properties.Settings.Default.ShowHotelAddress; }
            set { Properties.Settings.Default.ShowHotelAddress = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column BAR status/information display
        /// </summary>
        public bool Info
        {
            get { return Properties.Settings.Default.ShowHotelInfo; }
            set { Properties.Settings.Default.ShowHotelInfo = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column direction display
        /// </summary>
        public bool Direction
        {
            get { return Properties.Settings.Default.ShowHotelDirection; }
            set { Properties.Settings.Default.ShowHotelDirection = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotel column rate currency display
        /// </summary>
        public bool Currency
        {
            // Saved at once like the other columns; the default comes from the settings file until
            // the user first changes it.
            get { return Properties.Settings.Default.ShowHotelCurrency; }
            set { Properties.Settings.Default.ShowHotelCurrency = value; Properties.Settings.Default.Save(); }
        }
    }
}
