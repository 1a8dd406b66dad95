/*
 * Builds the full output path for a generated file and creates its folder. The path is
 * OutputDirectory, then the upper-cased document type, then a month-and-year folder, then the file
 * name with Setting.OutputFileFormat as its extension. The folder exists once GetOutputFilePath
 * returns, so callers can write to the path directly.
 */
using System.IO;

namespace Fenvato.DocumentGenerator.FileSaving
{
    public class SaveFile
    {
        public string GetOutputFilePath(string FileName)
        {

            string MonthDirectoryPath = string.Empty;
          
            string OutputPath = string.Empty;
            MonthDirectoryPath = Setting.OutputDirectory + "//" + Setting.OutputFileType.ToString().ToUpper() + "//" + GetMonthWithYear().ToUpper();
            OutputPath = MonthDirectoryPath + "//" + FileName + "." + Setting.OutputFileFormat;
            // Create runs only when the folder is missing, and it also builds any missing parent
            // folders.
            DirectoryInfo directoryInfo = new DirectoryInfo(MonthDirectoryPath);
            if (!directoryInfo.Exists)
            {  
                directoryInfo.Create();
            }
            return OutputPath;

        }


        /// <summary>
        /// Returns the month name plus the third and fourth digits of the year. For example,
        /// September gives 'Sept', which the caller upper-cases to 'SEPT' followed by those digits.
        /// The names vary in length, such as 'Jan' and 'March'.
        /// </summary>
        private string GetMonthWithYear()
        {

            string Month =System.DateTime.Now.Month.ToString();
            switch (Month)
            {

                case "1":
                    Month = "Jan";
                    break;
                case "2":
                    Month = "Feb";
                    break;
                case "3":
                    Month = "March";
                    break;
                case "4":
                    Month = "April";
                    break;
                case "5":
                    Month = "May";
                    break;
                case "6":
                    Month = "June";
                    break;
                case "7":
                    Month = "July";
                    break;
                case "8":
                    Month = "Aug";
                    break;
                case "9":
                    Month = "Sept";
                    break;
                case "10":
                    Month = "Oct";
                    break;
                case "11":
                    Month = "Nov";
                    break;
                case "12":
                    Month = "Dec";
                    break;

            }
            return Month + System.DateTime.Now.Year.ToString().Substring(2, 2);

        }
    }
}
