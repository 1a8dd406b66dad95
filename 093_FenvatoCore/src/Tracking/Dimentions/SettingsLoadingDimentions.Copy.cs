using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Dimentions
{
    /// <summary>
    /// Class for SettingsLoading dimentions
    /// </summary>
    public class SettingsLoadingDimentions : ICustomDimentions
    {
    }
}
