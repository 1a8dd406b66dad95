using System;
using System.IO;

namespace Fenvato.DocumentGenerator.Logger
{
    /// <summary>
    /// Writes the start and end markers to Debug.log in Setting.LogDirectory. LogDirectory must
    /// already be loaded.
    /// </summary>
    public class ApplicationLogger
    {
        #region LogStartApplication()

        /// <summary>
        /// To log Start Application when the application starts.
        /// </summary>
        /// <returns>true => always, also when the start message cannot be logged.</returns>
        public bool LogStartApplication()
        {
            try
            {
                // The doubled "/" in the path is still accepted as a single separator on Windows.
                FileInfo logFileFormatInfo = new FileInfo(Setting.LogDirectory + "//Debug.log");

                string startlog = string.Empty;
                // A new file gets no leading line break, so its first line is the marker itself.
                // Later entries start with "\r\n" so that each one begins on its own line.
                if (logFileFormatInfo.Exists)
                {
                    startlog = "\r\n" + System.DateTime.Now.ToString() + ">  ####### Start of log ######";
                }
                else
                {
                    startlog = System.DateTime.Now.ToString() + ">  ####### Start of log ######";
                }

                // The writer opens in append mode and creates the file if it is missing, but it
                // does not create the folder.
                StreamWriter sw = new StreamWriter(Setting.LogDirectory + "//Debug.log", true);
                sw.Write(startlog);
                sw.Close();
            }
            catch { }
            // Logging errors are swallowed so that the application still starts when the log
            // cannot be written.
            return true;
        }
        #endregion

        #region LogEndApplication()
        /// <summary>
        /// To log End Application after application termination.
        /// </summary>
        /// <returns>true => always, also when the end message cannot be logged.</returns>
        public bool LogEndApplication()
        {
            try
            {
                StreamWriter sw = new StreamWriter(Setting.LogDirectory + "//Debug.log", true);
                string endlog = "\r\n" + System.DateTime.Now.ToString() + ">  ####### End of log   ######";
                sw.Write(endlog);
                sw.Close();
            }
            catch
            {
            }

            // This always returns true, even when nothing was written.
            return true;

        }
        #endregion
    }
}
