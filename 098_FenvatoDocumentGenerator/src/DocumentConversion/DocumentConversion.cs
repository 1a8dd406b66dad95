using System;
using System.IO;
using Fenvato.DocumentGenerator.FileSaving;

namespace Fenvato.DocumentGenerator.DocumentConversion
{
    /// <summary>
    /// Base of the converters ConversionFactory hands out: one output format each. A converter
    /// reads the per-type formatting settings through the Formatter base.
    /// </summary>
    public abstract class DocumentConversion : Formatter.Formatter
    {
        /// <summary>Converts a DC file's text into the configured output file named FileName.</summary>
        public abstract bool ConvertDocument(byte[] FileText, string FileName);

        /// <summary>Converts an unconverted MIR file's text into the scratch file TEMP.&lt;format&gt; under Setting.SettingPath.</summary>
        public abstract bool ConvertDocument(byte[] FileText, string FileName, ref byte[] OutputFileContent);

        /// <summary>
        /// Sets the output path for fileName (as ConvertToDOC does) and writes the rendered lines
        /// there when the configured output format is this converter's.
        /// </summary>
        protected static bool WriteOutput(byte[] fileText, string fileName, EnumDocumentConverter.FileFormat format, Func<string[], byte[]> render)
        {
            string filePath = new SaveFile().GetOutputFilePath(fileName);
            Setting.OutputFileName = filePath;
            if (Setting.OutputFileFormat == format)
                File.WriteAllBytes(filePath, render(TextLines(fileText)));
            return true;
        }

        /// <summary>Writes the rendered lines to TEMP.&lt;extension&gt; under Setting.SettingPath, keeping the type of the text in Setting.OutputFileType.</summary>
        protected static bool WriteTemp(byte[] fileText, string extension, Func<string[], byte[]> render)
        {
            Setting.OutputFileType = new Controller().GetUnconvertedFileType(fileText);
            File.WriteAllBytes(Setting.SettingPath + "\\TEMP." + extension, render(TextLines(fileText)));
            return true;
        }

        /// <summary>The text as lines, whether it used CRLF, CR or LF endings, without form feeds.</summary>
        private static string[] TextLines(byte[] fileText)
        {
            string contents = System.Text.Encoding.UTF8.GetString(fileText).Replace("\u000C", "");
            return contents.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
        }
    }
}
