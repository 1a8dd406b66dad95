// Stand-in for Microsoft.Office.Interop.Excel: a workbook kept in memory and saved as XML Spreadsheet 2003.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly string defaultName;

        internal Workbook(string defaultName)
        {
            this.defaultName = defaultName;
            Worksheets = new Sheets();
        }

        public Sheets Worksheets { get; private set; }

        /// <summary>The folder of the saved file; empty until the workbook has been saved or when it was not opened from a file.</summary>
        public string Path { get; internal set; } = string.Empty;

        public string FullName
        {
            get { return string.IsNullOrEmpty(Path) ? defaultName : System.IO.Path.Combine(Path, savedName); }
        }

        private string savedName;

        internal void SetFile(string fileName)
        {
            fileName = System.IO.Path.GetFullPath(fileName);
            Path = System.IO.Path.GetDirectoryName(fileName);
            savedName = System.IO.Path.GetFileName(fileName);
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(Path)) throw new COMException("The workbook has no file name yet.");
            Write(FullName);
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            Write((string)Filename);
            SetFile((string)Filename);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool save && save)
            {
                if (Filename is string name) SaveAs(name, null, null, null, null, null, XlSaveAsAccessMode.xlNoChange, null, null, null, null, null);
                else Save();
            }
        }

        private void Write(string fileName)
        {
            try
            {
                SpreadsheetFile.Save(this, fileName);
            }
            catch (IOException)
            {
                // Excel reports a file it cannot write (for example one another program holds open) this way.
                throw new COMException("Cannot access '" + System.IO.Path.GetFileName(fileName) + "'.");
            }
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>A worksheet by its 1-based position or by its name.</summary>
        public object this[object Index]
        {
            get
            {
                if (Index is string name)
                    return Items.Find(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("No worksheet named " + name + ".");
                int position = Convert.ToInt32(Index);
                if (position < 1 || position > Items.Count) throw new COMException("Invalid index.");
                return Items[position - 1];
            }
        }

        /// <summary>Adds Count (default 1) new worksheets before Before, after After, or in front of the active (first) sheet; returns the last one added.</summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            int count = Count is int n ? n : 1;
            int at = Before is Worksheet before ? Items.IndexOf(before) : After is Worksheet after ? Items.IndexOf(after) + 1 : 0;
            Worksheet added = null;
            for (int i = 0; i < count; i++)
            {
                int number = Items.Count + 1;
                while (Items.Exists(s => s.Name == "Sheet" + number)) number++;
                added = new Worksheet("Sheet" + number);
                Items.Insert(at + i, added);
            }
            return added;
        }
    }
}
