using System.Windows;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for holding setting values of PNR Elements
    /// </summary>
    public class PNRSettings
    {
        /// <summary>
        /// Set or Get Pax column display
        /// </summary>
        public bool Pax
        {
            // Each flag maps to its own PNR_ user setting and is read fresh on every get.
            get { return Properties.Settings.Default.PNR_ShowPax; }
            // Saved straight away, so the choice is kept per user across sessions.
            set { Properties.Settings.Default.PNR_ShowPax = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Flights column display
        /// </summary>
        public bool Flights
        {
            get { return Properties.Settings.Default.PNR_ShowFlights; }
            set { Properties.Settings.Default.PNR_ShowFlights = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Hotels column display
        /// </summary>
        public bool Hotels
        {
            get { return Properties.Settings.Default.PNR_ShowHotels; }
            set { Properties.Settings.Default.PNR_ShowHotels = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Cars column display
        /// </summary>
        public bool Cars
        {
            get { return Properties.Settings.Default.PNR_ShowCars; }
            set { Properties.Settings.Default.PNR_ShowCars = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Passive column display
        /// </summary>
        public bool PassiveSegments
        {
            get { return Properties.Settings.Default.PNR_ShowPassiveSegments; }
            set { Properties.Settings.Default.PNR_ShowPassiveSegments = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Fares column display
        /// </summary>
        public bool Fares
        {
            get { return Properties.Settings.Default.PNR_ShowFares; }
            set { Properties.Settings.Default.PNR_ShowFares = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Remarks column display
        /// </summary>
        public bool Remarks
        {
            get { return Properties.Settings.Default.PNR_ShowRemarks; }
            set { Properties.Settings.Default.PNR_ShowRemarks = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get General remarks(NP) column display
        /// </summary>
        public bool NotepadRemark
        {
            // The stored key is PNR_ShowNPRemark, so renaming the property must keep this key or
            // the saved value is lost.
            get { return Properties.Settings.Default.PNR_ShowNPRemark; }
            set { Properties.Settings.Default.PNR_ShowNPRemark = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Itinerary remarks column display
        /// </summary>
        public bool ItineraryRemark
        {
            get { return Properties.Settings.Default.PNR_ShowItineraryRemark; }
            set { Properties.Settings.Default.PNR_ShowItineraryRemark = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Accounting remark column display
        /// </summary>
        public bool AccountingRemark
        {
            // The stored key is PNR_ShowDRRemark, not an Accounting name; keep it as it is to keep
            // the saved value.
            get { return Properties.Settings.Default.PNR_ShowDRRemark; }
            set { Properties.Settings.Default.PNR_ShowDRRemark = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get passnger name format
        /// </summary>
        public string NameFormat
        {
            // Holds the chosen name format as text; anything stored in the settings is returned as
            // is, with no check here.
            get { return Properties.Settings.Default.NameFormat; }
            // Any string, including null, is saved as it is.
            set { Properties.Settings.Default.NameFormat = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get value to exclude flown segments
        /// </summary>
        public bool ExcludeFlownSegment
        {
            // Saved like the display flags, so the choice is kept between sessions.
            get { return Properties.Settings.Default.PNR_ExcludeFlownSegment; }
            set { Properties.Settings.Default.PNR_ExcludeFlownSegment = value; Properties.Settings.Default.Save(); }
        }
    }
}
