/*
 * Adds a button to one terminal window's left toolbar and removes it again from every window the
 * core service knows. A button added to several windows is taken off all of them in one call.
 */
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.GallaDor.Business.Services
{
    /// <summary>
    /// Puts buttons on the left (navigation) toolbar of the terminal windows and takes them off.
    /// </summary>
    public class ToolbarButtonService : IToolbarButtonService
    {
        private readonly ISmartpointCoreService smartpointCoreService;

        public ToolbarButtonService(ISmartpointCoreService smartpointCoreService)
        {
            this.smartpointCoreService = smartpointCoreService;
        }

        public void AddToolbarButton(SmartToolbarButtonBase button, ISmartTerminalWindow window)
        {
            // A null window or button is ignored. The Contains check keeps a repeated call from
            // adding the same button twice.
            if (window != null && button != null && !window.LeftToolbar.Contains(button))
            {
                window.LeftToolbar.Add(button);
            }
        }

        public void RemoveToolBarButton(SmartToolbarButtonBase button)
        {
            // Walks every terminal window, not only the one the button was added to.
            foreach (ISmartTerminalWindow window in this.smartpointCoreService.SmartTerminalWindows)
            {
                window.LeftToolbar.Remove(button);
            }
        }
    }
}
