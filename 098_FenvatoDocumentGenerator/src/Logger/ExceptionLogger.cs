/*
 * Appends one timestamped message per call to Exception.log in an ExceptionLog folder under the
 * process's current directory. It creates that folder when it is absent and swallows every
 * failure, so a call never throws into its caller.
 */
using System;
using System.IO;

namespace Fenvato.DocumentGenerator.Logger
{
    public static class ExceptionLogger
    {

        #region LogException()

        /// <summary>
        /// Purpose : To log exception in Exception.log file.
        /// </summary>
        /// <param name="Exception">Exception to log.</param>
        /// <returns>true => always, also when the message cannot be logged.</returns>
        public static bool LogException(string Exception)
        {
           String _file_path_applocation =  Environment.CurrentDirectory;            

            try
            {
                FileInfo logFileFormatInfo = new FileInfo(_file_path_applocation + "//ExceptionLog//Exception.log");

                string st = string.Empty;

                // The leading line break is added only when the file already exists, so the first
                // entry starts the file and each later one begins on a new line. The check runs
                // before the folder is created, and a missing folder always means a missing file.
                if (logFileFormatInfo.Exists)
                {
                    st = "\r\n" + DateTime.Now.ToString() + ">" + Exception;
                }
                else
                {
                    st = DateTime.Now.ToString() + ">" + Exception;
                }
                
                DirectoryInfo directoryinfo = new DirectoryInfo(_file_path_applocation + "//ExceptionLog");

                if (!directoryinfo.Exists)
                {
                    directoryinfo.Create();                  
                }

                StreamWriter sw = new StreamWriter(_file_path_applocation + "//ExceptionLog//Exception.log", true);

                sw.Write(st);

                sw.Close();
            }
            catch
            {
            }

            return true;

        }
        #endregion
    }
}
