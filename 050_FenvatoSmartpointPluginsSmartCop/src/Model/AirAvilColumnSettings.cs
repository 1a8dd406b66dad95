using System.Windows;
namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for setting values of Air availability column
    /// </summary>
    public class AirAvilColumnSettings
    {
        /// <summary>
        /// Set or Get Availability column origin display
        /// </summary>
        public bool Origin
        {
            // Reads the per-user value straight from application settings each time, so there is
            // no cached copy that could go stale.
            get { return Properties.Settings.Default.AirAvail_Origin; }
            // Every assignment writes the whole user settings store to disk at once, so a change
            // survives a crash but a loop of assignments means one write per assignment.
            set { Properties.Settings.Default.AirAvail_Origin = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column destination display
        /// </summary>
        public bool Destination
        {
            get { return Properties.Settings.Default.AirAvail_Destination; }
            set { Properties.Settings.Default.AirAvail_Destination = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column connection display
        /// </summary>
        public bool Connection
        {
            get { return Properties.Settings.Default.AirAvail_Connection; }
            set { Properties.Settings.Default.AirAvail_Connection = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column departure date display
        /// </summary>
        public bool DepartureDate
        {
            get { return Properties.Settings.Default.AirAvail_DepartureDate; }
            set { Properties.Settings.Default.AirAvail_DepartureDate = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column departure time display
        /// </summary>
        public bool DepartureTime
        {
            get { return Properties.Settings.Default.AirAvail_DepartureTime; }
            set { Properties.Settings.Default.AirAvail_DepartureTime = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column arrival date display
        /// </summary>
        public bool ArrivalDate
        {
            get { return Properties.Settings.Default.AirAvail_ArrivalDate; }
            set { Properties.Settings.Default.AirAvail_ArrivalDate = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column arrival time display
        /// </summary>
        public bool ArrivalTime
        {
            get { return Properties.Settings.Default.AirAvail_ArrivalTime; }
            set { Properties.Settings.Default.AirAvail_ArrivalTime = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column carrier display
        /// </summary>
        public bool Carrier
        {
            get { return Properties.Settings.Default.AirAvail_Carrier; }
            set { Properties.Settings.Default.AirAvail_Carrier = value;    Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column carrier code display
        /// </summary>
        public bool CarrierCode
        {
            get { return Properties.Settings.Default.AirAvail_CarrierCode; }
            set { Properties.Settings.Default.AirAvail_CarrierCode = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column flight display
        /// </summary>
        public bool Flight
        {
            get { return Properties.Settings.Default.AirAvail_Flight; }
            set { Properties.Settings.Default.AirAvail_Flight = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column equipment display
        /// </summary>
        public bool Equipment
        {
            // The stored key is AirAvail_Eqp, not AirAvail_Equipment, so renaming the property
            // must keep this key or the saved choice is lost.
            get { return Properties.Settings.Default.AirAvail_Eqp; }
            set { Properties.Settings.Default.AirAvail_Eqp = value;Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column operating carrier display
        /// </summary>
        public bool OperatingCarrier
        {
            get { return Properties.Settings.Default.AirAvail_OperatingCarrier; }
            set { Properties.Settings.Default.AirAvail_OperatingCarrier = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Availability column operating carrier code display
        /// </summary>
        public bool OperatingCarrierCode
        {
            get { return Properties.Settings.Default.AirAvail_OperatingCarrierCode; }
            set { Properties.Settings.Default.AirAvail_OperatingCarrierCode = value; Properties.Settings.Default.Save(); }
        }

        /// <summary>
        /// Set or Get Fare Basis column display
        /// </summary>
        public bool FareBasis
        {
            // This key has no AirAvail_ prefix, so other code reading ShowFareBasis sees the same
            // saved value.
            get { return Properties.Settings.Default.ShowFareBasis; }
            // Saved straight away like the other columns, so a toggle in the settings view takes
            // effect without a separate save step.
            set { Properties.Settings.Default.ShowFareBasis = value; Properties.Settings.Default.Save(); }
        }
    }
}
