/*
 * Adds air-specific data to the calculator line contract: carrier, plating carrier, an observable
 * segment list and a fare quote.
 */
using System.Collections.ObjectModel;

using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Calculator.Interfaces
{
    public interface IAirCalculatorLine : ICalculatorLine
    {
        #region P

        AirVendor Carrier { get; set; }
        AirVendor PlatingCarrier { get; set; }
        ObservableCollection<AirSegment> SegmentList { get; set; }
        AirfareQuote FareQuote { get; set; }

        #endregion
    }
}
