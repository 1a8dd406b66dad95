/*
 * Defines a calculator action as something with a settable caption.
 */
namespace Fenvato.Smartpoint.Calculator.Interfaces
{
    public interface ICalculatorAction
    {
        #region P

        string Caption { get; set; }

        #endregion
    }
}
