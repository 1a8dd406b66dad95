// Stand-in for CefSharp.Wpf.CefSettings (CefSharp.Wpf), which no registry here serves.
namespace CefSharp.Wpf
{
    /// <summary>Engine settings for WPF hosts.</summary>
    public class CefSettings : CefSettingsBase
    {
    }
}
