using System.IO;
using System.Text;

namespace Fenvato.DocumentGenerator.DocumentConversion
{
    /// <summary>Writes a document as Rich Text in a fixed-pitch font, one paragraph per line.</summary>
    public class ConvertToRTF : DocumentConversion
    {
        public override bool ConvertDocument(byte[] FileText, string FileName)
        {
            return WriteOutput(FileText, FileName, EnumDocumentConverter.FileFormat.RTF, ToRtf);
        }

        public override bool ConvertDocument(byte[] FileText, string FileName, ref byte[] OutputFileContent)
        {
            return WriteTemp(FileText, "RTF", ToRtf);
        }

        /// <summary>Saves the converted scratch file under the name the user chose, then removes the scratch file.</summary>
        public void CreateUnconverted(string TempFileName, string OutputFileName)
        {
            File.Copy(TempFileName, OutputFileName, true);
            File.Delete(TempFileName);
        }

        private static byte[] ToRtf(string[] lines)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern Courier New;}}\f0\fs20" + "\r\n");
            foreach (string line in lines)
            {
                foreach (char c in line)
                {
                    if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                    else if (c > 127) rtf.Append(@"\u").Append((int)c).Append('?');
                    else rtf.Append(c);
                }
                rtf.Append(@"\par" + "\r\n");
            }
            return Encoding.ASCII.GetBytes(rtf.Append('}').ToString());
        }
    }
}
