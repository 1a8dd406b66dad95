namespace Fenvato.Smartpoint.CommonLibrary.Validations
{
    /// <summary>
    /// A flag shared by reference: a validation rule holds it (as Disabled) and whoever else holds
    /// the same container can switch the rule off and on.
    /// </summary>
    public class BoolContainer
    {
        public bool Value { get; set; }
    }
}
