using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A loyalty number searched with: the supplier's code, the number and the kind of supplier.
    /// </summary>
    public class FrequentGuestInfo : IFrequentGuestInfo
    {
        public string Code { get; set; }
        public string Number { get; set; }
        public SupplierType Type { get; set; }
    }
}
