/*
 * Writes a text on a terminal partition, either the one with the given window id or the visible
 * one. It can add prompt marks, activate the partition and clear its screen first. Any failure is
 * caught and logged.
 */
using System;

namespace Fenvato.GDAudit.Listener.Hepers
{
    public partial class GdCommandHelper
    {
        /// <summary>
        /// Writes the entry on the terminal window, framed by the prompts the settings ask for.
        /// Failures are logged, as the other terminal calls of this helper do.
        /// </summary>
        public void ShowMessageOnTerminalWindow(GdTerminalWindowMessageSettings settings)
        {
            try
            {
                // A null entry is written as empty, so the prompt marks alone can still be shown.
                string text = settings.Entry ?? string.Empty;
                if (settings.AngleBracketAtTheStart)
                {
                    text = ">" + text;
                }

                if (settings.AngleBracketAtTheEnd)
                {
                    // The end mark goes on a new line: with both flags set, "ABC" becomes ">ABC",
                    // a carriage return, then ">".
                    text += "\r>";
                }

                using (ComHelper<Viewpoint.IPartition> partition = settings.WindowId.HasValue
                    ? ViewpointInterfaces.GetPartition(settings.WindowId.Value)
                    : ViewpointInterfaces.GetVisiblePartition())
                {
                    // When the partition wrapper holds no instance, the null-conditional calls
                    // below do nothing and no error is logged.
                    using (ComHelper<Viewpoint.IScreenBuffer> screen = new ComHelper<Viewpoint.IScreenBuffer>(partition.Instance?.screenBuffer))
                    {
                        if (settings.ActivateWindow)
                        {
                            partition.Instance?.Activate();
                        }

                        if (settings.ClearWindowBeforeShow)
                        {
                            // Clearing comes before the write so the new text is not wiped.
                            screen.Instance?.Clear();
                        }

                        screen.Instance?.Write(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is wrapped as a new exception holding only the method name and the
                // original message; when loggingService is null, nothing is logged.
                loggingService?.LogError(new Exception("ShowMessageOnTerminalWindow: " + ex.Message));
            }
        }
    }
}
