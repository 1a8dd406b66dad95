using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// A popup that, unlike the WPF popup, does not stay above the windows of other programs: once
    /// open, its window is taken out of the topmost band.
    /// </summary>
    public class NonTopmostPopup : Popup
    {
        private static readonly IntPtr HwndNoTopmost = new IntPtr(-2);

        private const uint SwpNoSize = 0x0001;
        private const uint SwpNoMove = 0x0002;
        private const uint SwpNoActivate = 0x0010;

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            var source = Child == null ? null : PresentationSource.FromVisual(Child) as HwndSource;
            if (source != null)
            {
                SetWindowPos(source.Handle, HwndNoTopmost, 0, 0, 0, 0, SwpNoMove | SwpNoSize | SwpNoActivate);
            }
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);
    }
}
