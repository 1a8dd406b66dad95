namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for name format
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Set or Get text of name for display
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Set or Get value of name fo display
        /// </summary>
        public string Value { get; set; }
    }
}
