using System.Runtime.InteropServices;

namespace EMAILLib
{
    /// <summary>
    /// The .NET-side event interface of the EmailObj COM events, implemented by
    /// <see cref="_IEmailObjEvents_EventProvider"/>. No event is declared on it.
    /// </summary>
    [ComVisible(false), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IEmailObjEvents_Event
    {
    }
}
