/*
 * Prepends one fixed-width line per job to a text log in Setting.LogDirectory. The three-argument
 * LogJobs writes to Job.log; the two-argument one writes to Unconvertedjob.log with an action
 * text. Each call waits one second and reads the whole log. It takes the next job number from the
 * first four characters of the newest line, then rewrites the file as the new line followed by the
 * old content, so entries run newest first. Errors during writing are ignored, and both calls
 * return true.
 */
using System;
using System.IO;
using System.Threading;

namespace Fenvato.DocumentGenerator.Logger
{
    public  class JobLogger
    {
        public bool LogJobs(string InputFile, string OutputFile, string Exception)
        {
            Thread.Sleep(1000);
            FileInfo fileInfo = new FileInfo(Setting.LogDirectory + "//Job.log");
            int JobNumber = 1;
            string fileInfoValue = "";
            if (fileInfo.Exists)
            {
                
                StreamReader reader = new StreamReader(Setting.LogDirectory + "//Job.log");
                fileInfoValue = reader.ReadToEnd();
                reader.Close();
            }

            if (fileInfoValue.Length > 0)
            {
                // The number is left-aligned and space-padded, so '12  ' parses as 12 and the new
                // entry gets 13. A missing or empty log starts at 1.
                JobNumber = Convert.ToInt32((fileInfoValue.Substring(0, 4)))+1;
            }
            
            // The whole file is read before this writer opens it, because opening truncates the
            // file. The old text is then written back after the new line.
            StreamWriter streamWriter = new StreamWriter(Setting.LogDirectory + "//Job.log");
            // Write errors are ignored; finally still closes the writer so the file is released.
            try
            {
                string JobLogData = GetLogData(JobNumber, InputFile, Exception, OutputFile);
                streamWriter.Write(JobLogData + fileInfoValue);
            }
            catch
            { }
            finally
            {
                streamWriter.Close();
            }
            return true;
        }
        /// <summary>
        /// Runs the same read, number and prepend steps as the three-argument overload, but against
        /// Unconvertedjob.log with GetUnconvertedLogData's line layout.
        /// </summary>
        public bool LogJobs(string InputFile, string ActionPerformed)
        {

            Thread.Sleep(1000);
            FileInfo fileInfo = new FileInfo(Setting.LogDirectory + "//Unconvertedjob.log");
            int JobNumber = 1;
            string fileInfoValue = "";
            if (fileInfo.Exists)
            {

                StreamReader reader = new StreamReader(Setting.LogDirectory + "//Unconvertedjob.log");
                fileInfoValue = reader.ReadToEnd();
                reader.Close();
            }

            if (fileInfoValue.Length > 0)
            {
                JobNumber = Convert.ToInt32((fileInfoValue.Substring(0, 4))) + 1;
            }

            StreamWriter streamWriter = new StreamWriter(Setting.LogDirectory + "//Unconvertedjob.log");
            try
            {
                string JobLogData = GetUnconvertedLogData(JobNumber, InputFile, ActionPerformed);
                streamWriter.Write(JobLogData + fileInfoValue);
            }
            catch
            { }
            finally
            {
                streamWriter.Close();
            }
            return true;
        }
        /// <summary>
        /// Lays out the line as the job number left-aligned in four columns, a space, the input
        /// text cut to 30 characters, then 30 spaces regardless of its length. Then come two
        /// spaces, the action text, four spaces, the timestamp, a space and CRLF. On error, the
        /// exception message itself becomes the line.
        /// </summary>
        private  string GetUnconvertedLogData(int JobNumber, string InputFile, string ActionPerformed)
        {
            try
            {
                string logdata = JobNumber.ToString();
                for (int i = 0; i < 4 - JobNumber.ToString().Length; i++)
                {
                    logdata += " ";
                }
                logdata += " ";
                if (InputFile.Length > 30)
                {
                    InputFile = InputFile.Substring(0, 30);
                }
                logdata += InputFile;
                for (int i = 0; i < 30; i++)
                {
                    logdata += " ";
                }
                logdata += " ";
                logdata += " ";
                logdata += ActionPerformed;
                logdata += " ";
                logdata += " ";
                logdata += " ";
                logdata += " ";
                logdata += GetDateTime();
                logdata += " ";

                logdata += "\r\n";
                return logdata;
            }
            catch (Exception exception)
            {
                return exception.Message;

            }
        }
        /// <summary>
        /// Lays out the line as the job number in four columns, a space, the timestamp, a space,
        /// and the input's name after its last backslash, cut or padded to 30 columns. Next come a
        /// space and then 'Exception ' when the Exception text is longer than one character, or
        /// 'File Saved' otherwise; both are ten characters wide. The line ends with six spaces, the
        /// Exception text padded to 200, a space, and OutputFile padded to 195. On error it returns
        /// an empty string, so only the old content is written back.
        /// </summary>
        private  string GetLogData(int JobNumber, string InputFile, string Exception, string OutputFile)
        {
            try
            {
                string logdata = JobNumber.ToString();
                for (int i = 0; i < 4 - JobNumber.ToString().Length; i++)
                {
                    logdata += " ";
                }
                logdata += " ";
                logdata += GetDateTime();
                logdata += " ";
                string InputFilename = InputFile.Split('\\')[InputFile.Split('\\').Length - 1];
                if (InputFilename.Length > 30)
                {
                    InputFilename = InputFilename.Substring(0, 30);
                }
                logdata += InputFilename;
                // Runs 30 minus the name length times: a 7-character name such as 'abc.txt' gets
                // 23 spaces.
                for (int i = 0; i <= (29 - InputFilename.Length); i++)
                {
                    logdata += " ";
                }
                logdata += " ";

                if (Exception.Length > 1)
                {
                    logdata += "Exception ";
                }
                else
                {
                    logdata += "File Saved";
                }

                logdata += "      ";

                logdata += Exception;

                for (int i = 0; i < (200 - Exception.Length); i++)
                {
                    logdata += " ";
                }
                logdata += " ";
                logdata += OutputFile;
                for (int i = 0; i <= (194 - OutputFile.Length); i++)
                {
                    logdata += " ";
                }

                logdata += "\r\n";
                return logdata;
            }
            catch (Exception exception)
            {
                return string.Empty;

            }
        }
        /// <summary>
        /// Uses the same yyyyMMddHHmmss timestamp, zero-padded to two digits per part, as the file
        /// name builder.
        /// </summary>
        private  string GetDateTime()
        {
            string logDate = string.Empty;
            logDate = Convert.ToString(System.DateTime.Now.Year);
            if (Convert.ToString(System.DateTime.Now.Month).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Month);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Month);
            if (Convert.ToString(System.DateTime.Now.Day).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Day);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Day);
            if (Convert.ToString(System.DateTime.Now.Hour).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Hour);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Hour);
            if (Convert.ToString(System.DateTime.Now.Minute).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Minute);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Minute);
            if (Convert.ToString(System.DateTime.Now.Second).Length < 2)
            {
                logDate = logDate + "0" + Convert.ToString(System.DateTime.Now.Second);
            }
            else
                logDate = logDate + Convert.ToString(System.DateTime.Now.Second);
            return logDate;

        }
    }
}
