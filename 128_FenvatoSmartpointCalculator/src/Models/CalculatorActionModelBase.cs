namespace Fenvato.Smartpoint.Calculator.Models
{
    using Fenvato.Smartpoint.Calculator.Interfaces;

    /// <summary>
    /// Actions that users can execute for a calculator line.
    /// </summary>
    public class CalculatorActionModelBase : ICalculatorAction
    {
        /// <summary>
        /// Gets or sets the text that identifies an action.
        /// </summary>
        public string Caption { get; set; }
    }
}
