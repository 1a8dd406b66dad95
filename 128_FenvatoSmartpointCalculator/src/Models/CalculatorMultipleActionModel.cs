namespace Fenvato.Smartpoint.Calculator.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a calculator action that will trigger multiple commands on the calculator linked to the button it will be bound to.
    /// </summary>
    public class CalculatorMultipleActionModel : CalculatorActionModelBase
    {
        /// <summary>
        /// Gets or sets the list of commands.
        /// </summary>
        public List<CalculatorSingleActionModel> Commands { get; set; }
    }
}
