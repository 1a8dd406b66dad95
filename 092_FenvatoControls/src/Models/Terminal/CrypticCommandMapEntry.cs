namespace Fenvato.Controls.Models.Terminal
{
    /// <summary>
    /// Instance of user-defined rule how cryptic terminal commands should look. E.g. what characters should be replaced with what.
    /// </summary>
    public class CrypticCommandMapEntry
    {
        /// <summary>
        /// Character to be replaced in a typed command.
        /// </summary>
        public char Key { get; set; }

        /// <summary>
        /// Character that replaces Key.
        /// </summary>
        public char Value { get; set; }
    }
}
