using System.Text;

namespace Fenvato.DocumentGenerator.DocumentConversion
{
    /// <summary>Writes a document as plain text, one line per line of the DC file.</summary>
    public class ConvertToTXT : DocumentConversion
    {
        public override bool ConvertDocument(byte[] FileText, string FileName)
        {
            return WriteOutput(FileText, FileName, EnumDocumentConverter.FileFormat.TXT, ToText);
        }

        public override bool ConvertDocument(byte[] FileText, string FileName, ref byte[] OutputFileContent)
        {
            return WriteTemp(FileText, "TXT", ToText);
        }

        private static byte[] ToText(string[] lines)
        {
            return Encoding.ASCII.GetBytes(string.Join("\r\n", lines));
        }
    }
}
