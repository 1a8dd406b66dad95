namespace Fenvato.Smartpoint.Calculator.Models
{
    using System.Windows.Input;

    /// <summary>
    /// Represents a calculator action that will be take place on the line to which the action belongs to alone.
    /// </summary>
    public class CalculatorSingleActionModel : CalculatorActionModelBase
    {
        /// <summary>
        /// Gets or sets the command to apply to a specific calculator line.
        /// </summary>
        public ICommand Command { get; set; }
    }
}
