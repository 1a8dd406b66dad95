namespace Fenvato.Smartpoint.Plugins.PKeys.Models
{
    /// <summary>
    /// The value one named group of a regular expression captured.
    /// </summary>
    internal class NamedMatch
    {
        public string GroupName { get; set; }

        public string Value { get; set; }
    }
}
