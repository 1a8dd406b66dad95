using System.Drawing;

namespace Fenvato.TicketReport.Properties
{
    /// <summary>Images of the forms. The printer image is a blank placeholder.</summary>
    internal static class Resources
    {
        private static Bitmap printerImage;

        internal static Bitmap printer
        {
            get { return printerImage ?? (printerImage = new Bitmap(24, 24)); }
        }
    }
}
