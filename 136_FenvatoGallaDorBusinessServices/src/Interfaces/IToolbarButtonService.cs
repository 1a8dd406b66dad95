using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.GallaDor.Business.Interfaces
{
    /// <summary>
    /// Puts buttons on the left (navigation) toolbar of the terminal windows and takes them off.
    /// </summary>
    public interface IToolbarButtonService
    {
        /// <summary>Adds <paramref name="button"/> to the left toolbar of <paramref name="window"/>, once.</summary>
        void AddToolbarButton(SmartToolbarButtonBase button, ISmartTerminalWindow window);

        /// <summary>Takes <paramref name="button"/> off the left toolbar of every terminal window holding it.</summary>
        void RemoveToolBarButton(SmartToolbarButtonBase button);
    }
}
