namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// The window layout the plug-ins ask about.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// Whether the terminals stand in separate windows of a multi-window layout. This program
        /// has one layout only, the classic one (its terminals are tabs of its Smartpoint windows),
        /// so this is false.
        /// </summary>
        public bool IsMultiWindowLayout
        {
            get { return false; }
        }
    }
}
