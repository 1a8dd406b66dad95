// Stand-in for SHDocVw.DWebBrowserEvents_Event and SHDocVw.DWebBrowserEvents2_Event
// (Interop.SHDocVw), which no registry here serves. The product only holds references of these
// types and subscribes to none of their events, so they carry no members.
namespace SHDocVw
{
    public interface DWebBrowserEvents_Event
    {
    }

    public interface DWebBrowserEvents2_Event
    {
    }
}
