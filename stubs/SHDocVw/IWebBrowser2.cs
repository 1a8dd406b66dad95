// Stand-in for SHDocVw.IWebBrowser2 (Interop.SHDocVw), which no registry here serves.
// Declared as the dispatch interface of the IE web browser object, with the interface id and the
// dispatch ids of the members the product calls, so calls reach the real browser object on
// Windows through IDispatch.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser2
    {
        /// <summary>Navigates to a URL; the optional arguments may be left out.</summary>
        [DispId(104)]
        void Navigate(
            [In, MarshalAs(UnmanagedType.BStr)] string URL,
            [In, Optional] ref object Flags,
            [In, Optional] ref object TargetFrameName,
            [In, Optional] ref object PostData,
            [In, Optional] ref object Headers);

        /// <summary>Stops the navigation or download in progress.</summary>
        [DispId(106)]
        void Stop();

        /// <summary>The automation object of the browser application.</summary>
        [DispId(200)]
        object Application
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
