/*
 * Reads the cursor position through Win32API.GetCursorPos and returns it either unchanged or
 * converted into a WPF visual's own coordinates. Each call fills a fresh point struct passed by
 * reference, so the methods share no state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenvato.DesktopHelper {
    public static class MouseTools {
        #region -Methods--------------------------------------

        /// <summary>Gets the position of the mouse pointer relative to a given visual component.</summary>
        public static Point GetMousePositionRelativeToVisual(Visual relativeTo) {
            Win32API.Win32Point w32Mouse = new Win32API.Win32Point();
            Win32API.GetCursorPos(ref w32Mouse);

            System.Windows.Point mousePosition;
            PresentationSource source = PresentationSource.FromDependencyObject(relativeTo);
            // PointFromScreen needs the visual to be connected to a presentation source; a visual
            // that is not connected yields (0, 0) instead of a converted point.
            if (source != null) {
                mousePosition = relativeTo.PointFromScreen(new Point(w32Mouse.X, w32Mouse.Y));
            } else {
                mousePosition = new Point(0, 0);
            }
            return mousePosition;
        }

        /// <summary>Gets the position of the mouse pointer.</summary>
        public static Point GetMousePosition() {
            Win32API.Win32Point w32Mouse = new Win32API.Win32Point();
            Win32API.GetCursorPos(ref w32Mouse);

            System.Windows.Point mousePosition = new Point(w32Mouse.X, w32Mouse.Y);
            return mousePosition;
        }
        #endregion
    }
}
