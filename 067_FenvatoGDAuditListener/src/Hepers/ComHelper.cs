/*
 * Wraps a COM object, either passed in or created from a ProgID, and on Dispose releases it
 * through WindowsInteropHelper, then clears the reference.
 */
using System;

namespace Fenvato.GDAudit.Listener.Hepers
{
    public class ComHelper<T> : IDisposable where T : class
    {
        private T comInstance;

        public T Instance => comInstance;

        public ComHelper(T comObject)
        {
            comInstance = comObject;
        }

        public ComHelper(string progID)
        {
            Type typeFromProgID = Type.GetTypeFromProgID(progID);
            // Instance is null when the created object does not implement T.
            comInstance = Activator.CreateInstance(typeFromProgID) as T;
        }

        public void Dispose()
        {
            WindowsInteropHelper.ReleaseComObjects(true, comInstance);
            comInstance = null;
        }
    }
}
