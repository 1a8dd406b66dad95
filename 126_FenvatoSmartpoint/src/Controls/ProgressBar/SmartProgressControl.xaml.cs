namespace Fenvato.Smartpoint.Controls.ProgressBar
{
    using System.Windows.Controls;

    /// <summary>
    /// SmartProgressControl usercontrol.
    /// </summary>
    public class SmartProgressControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartProgressControl"/> class.
        /// </summary>
        public SmartProgressControl()
        {
        }
    }
}
