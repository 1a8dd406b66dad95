/*
 * Mutable data holder for a service entry with booking, carrier code, name, service type and
 * sub-code; its nullable members stay null unless a caller assigns them.
 */
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Services
{
    public class BundledService
    {
        #region public properties
        public string Booking { get; set; }
        public string CarrierCode { get; set; }
        public bool? IsCarrierSubCode { get; set; }
        public string Name { get; set; }
        public ServiceType? ServiceType { get; set; }        
        public string ServiceSubCode { get; set; }
        public int? Occurrence { get; set; }
        
        #endregion


    }
}
