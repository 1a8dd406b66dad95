using System;
using System.IO;
using System.Runtime.InteropServices;
using Fenvato.DocumentGenerator;
using Xunit;

namespace Fenvato.Tests.DocumentGenerator
{
    /// <summary>
    /// A working folder with the shipped settings files, placed where Setting looks for them
    /// (Setting.SettingPath + "\" + name), and the folders DocSetting.xml names.
    /// </summary>
    internal sealed class DocumentSettings : IDisposable
    {
        public DocumentSettings()
        {
            Root = Path.Combine(Path.GetTempPath(), "docgen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            Setting.SettingPath = Path.Combine(Root, "Setting");
            Directory.CreateDirectory(Setting.SettingPath);
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DocumentGeneratorSetting");
            foreach (string name in new[] { "DocSetting.xml", "Formatter.xml", "FileName.xml", "EmdFileName.xml" })
            {
                File.Copy(Path.Combine(shipped, name), Path.Combine(Setting.SettingPath, name));
                // Setting opens some files by path (a "\" in the name off Windows) and some by URI
                // (where "\" becomes "/"): off Windows both names must lead to the one file.
                if (Path.DirectorySeparatorChar != '\\')
                    Assert.Equal(0, symlink(Path.Combine(Setting.SettingPath, name), Setting.SettingPath + "\\" + name));
            }

            Setting.GetSetting();
            Setting.InputDCDirectory = Folder("InputDC");
            Setting.OutputDirectory = Folder("Output");
            Setting.InputDirectory = Folder("Input");
            Setting.LogDirectory = Folder("Log");
            Setting.SetSetting();
        }

        public string Root { get; private set; }

        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string linkPath);

        public string Folder(string name)
        {
            string path = Path.Combine(Root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
