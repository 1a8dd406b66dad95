using System;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// A key pressed or released, as the low-level keyboard hook reports it.
    /// </summary>
    public class RawKeyEventArgs : EventArgs
    {
        public RawKeyEventArgs(int virtualKeyCode, bool isSystemKey)
        {
            this.VKCode = virtualKeyCode;
            this.IsSysKey = isSystemKey;
            this.Key = KeyInterop.KeyFromVirtualKey(virtualKeyCode);
        }

        public int VKCode { get; private set; }

        public bool IsSysKey { get; private set; }

        public Key Key { get; private set; }
    }
}
