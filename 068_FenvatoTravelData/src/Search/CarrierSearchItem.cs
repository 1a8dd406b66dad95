namespace Fenvato.TravelData.Search
{
    using System.Collections.ObjectModel;

    /// <summary>Search criteria for a carrier search.</summary>
    public sealed class CarrierSearchItem
    {
        /// <summary>Initializes a new instance of the CarrierSearchItem class.</summary>
        public CarrierSearchItem()
        {
            // Created here so both convenience constructors can add to it.
            this.Carriers = new Collection<AirVendor>();
        }

        /// <summary>Initializes a new instance of the CarrierSearchItem class.</summary>
        /// <param name="carrier">A carrier to search for.</param>
        public CarrierSearchItem(AirVendor carrier)
            : this()
        {
            // The carrier is added as given, so a null carrier becomes a null entry in the list.
            this.Carriers.Add(carrier);
        }

        /// <summary>Initializes a new instance of the CarrierSearchItem class.</summary>
        /// <param name="carrierCode">Carrier code to search for.</param>
        public CarrierSearchItem(string carrierCode)
            : this()
        {
            // The code is wrapped in a new AirVendor.
            this.Carriers.Add(new AirVendor(carrierCode));
        }
               
        /// <summary>Gets or sets vendors to be searched on carrier entry (e.g. BA, DL, KL).</summary>
        public Collection<AirVendor> Carriers { get; private set; }

        /// <summary>Gets or sets carrier search item type.</summary>
        public CarrierSearchType SearchType { get; set; }

        /// <summary>Gets or sets leg number.</summary>
        public int LegNumber { get; set; }

        /// <summary>Gets or sets flag indicating whether the carrier enabled to selling via the Advanced Connection Hub (ACH) program. This is deprecated property. Use IsAchCarrier at level AirVendor</summary>
        [System.Obsolete("This property is deprecated, you should use IsAchCarrier instead at level AirVendor. Please review your code.")]
        public bool IsACHCarrier { get; set; }
    }
}
