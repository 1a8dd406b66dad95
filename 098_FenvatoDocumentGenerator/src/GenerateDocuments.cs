using System;
using System.Linq;
using System.Text;
using Enumerators.EnumDocumentConverter;
using System.IO;
using Fenvato.DocumentGenerator.Logger;



namespace Fenvato.DocumentGenerator
{
    public class GenerateDocuments
    {
        /// <summary>
        /// Converts a specified DC file to PDF document.
        /// </summary>
        /// <param name="InputFileName">The input file.</param>
        /// End to End Conversion
        public bool Generate(string InputFileName, bool Format)
        {
            // An empty input name runs the folder-wide conversion of every file in the configured
            // input directory.
            return this.Generate(InputFileName, "", "", Format);
        }
        /// <summary>
        /// Converts a DC file (agent coupon, passenger receipt and EMD) to a specified PDF file if the file extension is ".mir";
        /// otherwise, converts a DC file (agent coupon, passenger receipt and EMD) to a specified PDF file without changing the file extension.
        /// </summary>
        /// <param name="InputFileName">The input file.</param>
        /// <param name="Text">text represing dc file.</param>
        /// [Not Supported Document]-CCCF and Refund
        public bool Generate(string InputFileName, string Text, bool Format)
        {
            return this.Generate(InputFileName, Text, "", Format);
        }
        /// <summary>
        /// Converts a DC file (agent coupon, passenger receipt and EMD) to a specified PDF file.
        /// </summary>
        /// <param name="InputFileName">Name of the input file.</param>
        /// <param name="Text">text represing dc file.</param>
        /// <param name="Format">if set to <c>true</c> [Format the Output].</param>
        /// <param name="FileName">Name of the output file.</param>
        //[Not Supported Document]-CCCF and Refund
        public bool Generate(string InputFileName, string Text, string FileName, bool Format)
        {
            bool isDocGenerated = true;
            try
            {
                //Chek for InputFileName
                if (InputFileName.Length > 0)
                {
                    //Check For MIR in the File extension
                    isDocGenerated = CheckMIRExtension(InputFileName);
                    // Only names ending in ".mir", in any case, are converted; any other extension
                    // returns false without logging.
                    if (isDocGenerated)
                    {
                        //Setting configuration Parameters
                        Setting.InputFileName = InputFileName;
                        // Cleared before conversion so the catch block below writes the failure to
                        // the logs.
                        Setting.LogError = false;
                        //Checks Format and calls Generate Document 
                        if (!Format) //Not Proper Format
                        {
                            // Text is encoded as UTF-8, which the converters decode; plain ASCII
                            // text gives the same bytes that detection reads.
                            if (Text.Length > 0)//Not a File(generated using a printer directive)
                            {
                                isDocGenerated = GenerateDocument(FileName, new UTF8Encoding().GetBytes(Text), "");
                            }
                            else//Input DC file 
                            {
                                isDocGenerated = GenerateDocument(FileName, GetFileData(InputFileName), InputFileName);
                            }
                        }
                    }
                }
                //If File name is empty then [End to End Conversion] else [Side Specific Conversion]
                else
                {
                    //Setting configuration Parameters
                    isDocGenerated = Setting.GetSetting();
                    if (isDocGenerated)
                    {
                        System.IO.DirectoryInfo dcDirectory = new System.IO.DirectoryInfo(Setting.InputDCDirectory);
                        foreach (System.IO.FileInfo fileDC in dcDirectory.GetFiles())
                        {
                            // An empty output name makes the controller detect the type and build
                            // the name itself; the loop stops at the first file that fails.
                            isDocGenerated = GenerateDocument("", GetFileData(fileDC.FullName), fileDC.FullName);
                            if (!isDocGenerated)
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isDocGenerated = false;
                if (!Setting.LogError)
                {
                    ExceptionLogger.LogException(ex.Message);
                    JobLogger jobLog = new JobLogger();
                    // Messages over 200 characters are replaced with a fixed text so the job log
                    // entry stays short.
                    if (ex.Message.Length > 200)
                    {
                        jobLog.LogJobs(InputFileName, string.Empty, "Input string was not in a correct format");
                    }
                    else
                    {
                        jobLog.LogJobs(InputFileName, string.Empty, ex.Message);
                    }
                }
            }
            return isDocGenerated;
        }

        //For checking if Document already inputed is MIR Document
        private bool CheckMIRExtension(string FileName)
        {
            //For getting the file extension of Input File
            if (FileName.Split('.')[FileName.Split('.').Length - 1].ToUpper().Equals("MIR"))
            {
                Setting.MirFileExtension = true;
                return true;
            }
            else
            {
                Setting.MirFileExtension = false;
                return false;
            }
        }

        //To Get File data if it is already not supplied
        private byte[] GetFileData(string FileName)
        {
            byte[] FileData = null;

            BinaryReader sourcefile = new BinaryReader(File.Open(FileName, FileMode.Open, FileAccess.Read));
            sourcefile.BaseStream.Position = 0;
            // Convert.ToInt32 throws for files of 2 GB or more, which the caller's catch block
            // logs.
            FileData = sourcefile.ReadBytes(Convert.ToInt32(sourcefile.BaseStream.Length));
            sourcefile.Close();

            return FileData;
        }

        /// <summary>
        /// Generates the document.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="InputFileText">The input file text.</param>
        /// <param name="InputFileName">Name of the input file.</param>
        private bool GenerateDocument(string FileName, byte[] InputFileText, string InputFileName)
        {
            bool isDocGenerated = true;
            bool isJobLogged = true;

            // calls to worker functions that have the real logic of how to convert from text to doc and pdf.
            Controller con = new Controller();
            isDocGenerated = con.ExecuteWithFormatting(FileName, InputFileText);


            // Jobs are logged only for real input files; text passed in directly has an empty
            // input name and is not logged.
            if (isDocGenerated && InputFileName.Length > 0) // To LogJob only when Dc file is processed(eg. For GetData method, LogJobs not req)
            {
                JobLogger jobLog = new JobLogger();
                isJobLogged = jobLog.LogJobs(InputFileName, Setting.OutputFileName, string.Empty);
            }
            else if (InputFileName.Length > 0)
            {
                JobLogger jobLog = new JobLogger();
                isJobLogged = jobLog.LogJobs(InputFileName, String.Empty, "Not a valid File");
            }


            return isDocGenerated;
        }
    }
}
