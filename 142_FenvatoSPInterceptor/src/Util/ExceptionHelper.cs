using System;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.SPInterceptor.Util
{
    /// <summary>Shows (and logs) the plug-in's failures.</summary>
    internal static class ExceptionHelper
    {
        /// <summary>Shows <paramref name="exception"/> in the program's exception dialog.</summary>
        internal static void Show(Exception exception)
        {
            UIHelper.Instance.ShowExceptionDialog(exception);
        }

        /// <summary>Logs <paramref name="exception"/>, then shows it.</summary>
        internal static void LogNShow(Exception exception)
        {
            Tracing.LogError(exception, "SP Interceptor: " + exception.Message);
            Show(exception);
        }
    }
}
