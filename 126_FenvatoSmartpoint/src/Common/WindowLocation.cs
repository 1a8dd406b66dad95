namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Store the position and size of a smartpoint window
    /// </summary>
    public class WindowLocation
    {
        /// <summary>
        /// One stored entry per window: X and Y give its position, and Width and Height give its
        /// size.
        /// </summary>
        public string ID;
        public string Title;
        public double X;
        public double Y;
        public double Width;
        public double Height;
        public bool AllowWidthResize;
    }
}
