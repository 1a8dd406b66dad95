using System.Runtime.InteropServices;

namespace Fenvato.GDAudit.Listener.Hepers
{
    /// <summary>
    /// Releases the runtime wrappers of COM objects.
    /// </summary>
    public static class WindowsInteropHelper
    {
        /// <summary>
        /// Releases each COM object given; nulls and objects that are not COM objects are skipped.
        /// With finalRelease the wrapper is released completely, else its count drops by one.
        /// </summary>
        public static void ReleaseComObjects(bool finalRelease, params object[] comObjects)
        {
            if (comObjects == null)
            {
                return;
            }

            foreach (var comObject in comObjects)
            {
                if (comObject == null || !Marshal.IsComObject(comObject))
                {
                    continue;
                }

                if (finalRelease)
                {
                    Marshal.FinalReleaseComObject(comObject);
                }
                else
                {
                    Marshal.ReleaseComObject(comObject);
                }
            }
        }
    }
}
