using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels
{
    /// <summary>
    /// The notepad qualifiers dialog: the agent's note types (code and description), kept in an
    /// XML file (&lt;Qualifiers&gt;&lt;Qualifier Code=".." Description=".." /&gt;&lt;/Qualifiers&gt;).
    /// Saving writes the file and announces it with <see cref="QualifiersFileSave"/>.
    /// </summary>
    public class NotepadQualifiersViewModel : SimpleViewModelBase
    {
        private RelayCommand addCommand;

        private RelayCommand removeCommand;

        private RelayCommand saveCommand;

        public NotepadQualifiersViewModel(string configFile, Gds gds)
        {
            this.ConfigFile = configFile;
            this.Qualifiers = new ObservableCollection<NoteQualifierModel>(ReadQualifiers(configFile));
        }

        /// <summary>Raised after the file is saved, with FileSystemEventArgs naming the file.</summary>
        public event EventHandler QualifiersFileSave;

        /// <summary>Path of the qualifiers file.</summary>
        public string ConfigFile { get; set; }

        public ObservableCollection<NoteQualifierModel> Qualifiers { get; private set; }

        public NoteQualifierModel SelectedQualifier { get; set; }

        public string NewCode { get; set; }

        public string NewDescription { get; set; }

        /// <summary>Whether the file was saved in this dialog.</summary>
        public bool SavedChanges { get; private set; }

        public ICommand AddCommand
        {
            get { return this.addCommand ?? (this.addCommand = new RelayCommand(a => this.Add())); }
        }

        public ICommand RemoveCommand
        {
            get { return this.removeCommand ?? (this.removeCommand = new RelayCommand(a => this.Qualifiers.Remove(this.SelectedQualifier))); }
        }

        public ICommand SaveCommand
        {
            get { return this.saveCommand ?? (this.saveCommand = new RelayCommand(a => this.Save())); }
        }

        /// <summary>Adds the new code and description; a code that is empty or already listed is refused.</summary>
        public bool Add()
        {
            string code = (this.NewCode ?? string.Empty).Trim().ToUpperInvariant();
            if (code.Length == 0 || this.Qualifiers.Any(q => q.Code == code))
            {
                return false;
            }

            this.Qualifiers.Add(new NoteQualifierModel { Code = code, Description = (this.NewDescription ?? string.Empty).Trim() });
            this.NewCode = null;
            this.NewDescription = null;
            this.OnPropertyChanged("NewCode");
            this.OnPropertyChanged("NewDescription");
            return true;
        }

        /// <summary>Writes the qualifiers to <see cref="ConfigFile"/> (creating its folder) and announces the file.</summary>
        public void Save()
        {
            string fullPath = Path.GetFullPath(this.ConfigFile);
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            new XDocument(new XElement("Qualifiers", this.Qualifiers.Select(q => new XElement("Qualifier", new XAttribute("Code", q.Code), new XAttribute("Description", q.Description ?? string.Empty))))).Save(fullPath);
            this.SavedChanges = true;
            var handler = this.QualifiersFileSave;
            if (handler != null)
            {
                handler(this, new FileSystemEventArgs(WatcherChangeTypes.Changed, Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath)));
            }
        }

        /// <summary>The qualifiers of the file; none when it is missing or unreadable.</summary>
        internal static IEnumerable<NoteQualifierModel> ReadQualifiers(string configFile)
        {
            if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile))
            {
                return Enumerable.Empty<NoteQualifierModel>();
            }

            try
            {
                return XDocument.Load(configFile).Root.Elements("Qualifier")
                    .Select(e => new NoteQualifierModel { Code = (string)e.Attribute("Code"), Description = (string)e.Attribute("Description") })
                    .Where(q => !string.IsNullOrEmpty(q.Code)).ToList();
            }
            catch (System.Xml.XmlException)
            {
                return Enumerable.Empty<NoteQualifierModel>();
            }
        }
    }
}
