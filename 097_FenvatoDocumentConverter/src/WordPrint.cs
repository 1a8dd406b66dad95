using System.Diagnostics;
using System.IO;

namespace WindowsApplication1
{
    /// <summary>
    /// Prints a Word or Rich Text file on the default printer with the program Windows has
    /// registered for printing it (Word, where installed).
    /// </summary>
    public class WordPrint
    {
        public bool PrintDoc(string filePath)
        {
            if (!File.Exists(filePath)) return false;
            var start = new ProcessStartInfo(filePath) { Verb = "print", UseShellExecute = true, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden };
            using (Process process = Process.Start(start))
            {
                return true;
            }
        }
    }
}
