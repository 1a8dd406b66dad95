/*
 * Provider that returns user settings as an IUserSettings.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IUserSettingsProvider : IProvider
    {
        IUserSettings GetUserSettings();
    }
}
