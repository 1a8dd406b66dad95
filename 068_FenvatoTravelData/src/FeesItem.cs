/*
 * One fee line: a service subcode, a description, an amount and the TotalOBTax and TotalOBFee
 * totals. Only this assembly sets these values.
 */
namespace Fenvato.TravelData
{
    public sealed class FeesItem
    {
        public string ServiceSubCode { get; internal set; }

        public string FeeDescription { get; internal set; }

        public double FeeAmt { get; internal set; }
        public double TotalOBTax { get; internal set; }
        public double TotalOBFee { get; internal set; }
    }
}
