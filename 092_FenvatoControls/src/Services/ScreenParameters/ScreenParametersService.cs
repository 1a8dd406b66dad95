/*
 * Reads the desktop resolution through GDI GetDeviceCaps and pairs it with the WPF DPI scale of
 * the given visual.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using Fenvato.Core.Domain;
using Fenvato.Core.Services;

namespace Fenvato.Controls.Services.ScreenParameters
{
    public class ScreenParametersService : IScreenParametersService
    {
        public enum DeviceCap
        {
            Desktopvertres = 117,
            Desktophorzres = 118,
        }

        private readonly ILoggingService loggingService;

        public ScreenParametersService(ILoggingService loggingService)
        {
            this.loggingService = loggingService;
        }

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        public global::Fenvato.Core.Domain.ScreenParameters GetScreenParameters(Visual window)
        {
            double dpiScale = 1.0;
            if (window != null)
            {
                PresentationSource source = PresentationSource.FromVisual(window);
                // Falls back to the application's main window when the visual is not yet
                // presented; if neither has a composition target, ArgumentException is thrown.
                if (source?.CompositionTarget == null)
                {
                    source = PresentationSource.FromVisual(Application.Current.MainWindow);
                    if (source?.CompositionTarget == null)
                    {
                        throw new ArgumentException("Could not get presentation Source");
                    }
                }

                // M11 is the horizontal device scale; for example, 1.5 at 144 DPI. A null window
                // leaves the scale at 1.0.
                dpiScale = source.CompositionTarget.TransformToDevice.M11;
            }

            // A device context for the whole screen is used, so both values describe the desktop
            // rather than the given window.
            var hdc = System.Drawing.Graphics.FromHwnd(IntPtr.Zero).GetHdc();
            var physicalScreenHeight = GetDeviceCaps(hdc, (int)DeviceCap.Desktopvertres);
            var screenParameters = new global::Fenvato.Core.Domain.ScreenParameters(GetDeviceCaps(hdc, (int)DeviceCap.Desktophorzres), physicalScreenHeight, dpiScale);

            loggingService.LogInfo("Screen Parameters", screenParameters);
            return screenParameters;
        }
    }
}
