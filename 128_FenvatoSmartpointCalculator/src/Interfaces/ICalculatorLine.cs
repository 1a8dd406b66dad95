/*
 * Defines the base calculator line contract: the actions a line offers, plus its origin and
 * destination locations.
 */
using System.Collections.Generic;

using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Calculator.Interfaces
{
    public interface ICalculatorLine
    {
        #region P

        List<ICalculatorAction> CalculatorActions { get; set; }
        IataLocation Destination { get; set; }
        IataLocation Origin { get; set; }

        #endregion
    }
}
