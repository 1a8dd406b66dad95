using System;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// Helper class that deals with the Keyboard and its functions.
    /// </summary>
    public static class KeyboardTools
    {
        /// <summary>
        /// Turns on the CapsLock key if it was off.
        /// </summary>
        /// <returns>Successful operation.</returns>
        public static bool SetCapsLockOn()
        {
            // Returns true only when a toggle was sent; false means Caps Lock already read as on
            // and nothing was sent.
            bool ok = false;
            if (!IsCapsLockOn)
            {
                // Virtual key 20 with flag 1 sends an extended key-down; flag 3 adds key-up. The
                // press and release pair toggles Caps Lock, so both calls are needed.
                Win32API.keybd_event(20, (byte)0x45, 1u, (UIntPtr)0);
                Win32API.keybd_event(20, (byte)0x45, 3u, (UIntPtr)0);
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Shuts down the CapsLock key.
        /// </summary>
        /// <returns>Successful operation.</returns>
        public static bool SetCapsLockOff()
        {
            // Returns true only when a toggle was sent; false means Caps Lock already read as off.
            bool ok = false;
            if (IsCapsLockOn)
            {
                // Same press and release pair as SetCapsLockOn; the pair toggles, so the
                // IsCapsLockOn check decides the direction.
                Win32API.keybd_event(20, (byte)0x45, 1u, (UIntPtr)0);
                Win32API.keybd_event(20, (byte)0x45, 3u, (UIntPtr)0);
                ok = true;
            }
            return ok;
        }

        /// <summary>
        /// Check to determine if the CapsLock key is ON or OFF.
        /// </summary>
        public static bool IsCapsLockOn
        {
            get
            {
                // Any nonzero bit of the key state counts as on, either the toggle bit or the
                // key-down bit.
                return ((ushort)Win32API.GetKeyState(20) & 0xffff) != 0;
            }
        }
    }
}
