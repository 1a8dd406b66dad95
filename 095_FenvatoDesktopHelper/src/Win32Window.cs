/*
 * Adapts a raw window handle to IWin32Window so WinForms APIs can accept a native window, for
 * example as a dialog owner.
 */
using System;
using System.Windows.Forms;

namespace Fenvato.DesktopHelper
{
    public class Win32Window : IWin32Window
    {
        private System.IntPtr _hwnd = IntPtr.Zero;

        public Win32Window (System.IntPtr handle)
        {
            this._hwnd = handle;
        }

        public System.IntPtr Handle
        {
            get { return this._hwnd; }
        }
    }
}
