using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels
{
    /// <summary>
    /// The notepad tab of the booking file remarks dialog: the booking file's notes (with the
    /// description of their note type) and the new notes the agent enters.
    /// </summary>
    public class BfrNotesEntryViewModel : SimpleViewModelBase
    {
        private readonly List<NotesEntryModel> savedNotes = new List<NotesEntryModel>();

        private RelayCommand addNoteCommand;

        private RelayCommand removeNoteCommand;

        private BookingFile bookingFile;

        public BfrNotesEntryViewModel()
        {
            this.NoteTypes = new ObservableCollection<NoteQualifierModel>();
            this.DescriptionRemarks = new ObservableCollection<string>();
            this.NewNotes = new ObservableCollection<NotesEntryModel>();
        }

        /// <summary>The note types of the qualifiers file.</summary>
        public ObservableCollection<NoteQualifierModel> NoteTypes { get; private set; }

        public NoteQualifierModel SelectedNoteType { get; set; }

        public string NoteText { get; set; }

        /// <summary>The booking file's remarks, each with the description of its note type when it has one.</summary>
        public ObservableCollection<string> DescriptionRemarks { get; private set; }

        /// <summary>Notes entered in this dialog, not yet saved.</summary>
        public ObservableCollection<NotesEntryModel> NewNotes { get; private set; }

        public NotesEntryModel SelectedNewNote { get; set; }

        public ICommand AddNoteCommand
        {
            get { return this.addNoteCommand ?? (this.addNoteCommand = new RelayCommand(a => this.AddNote())); }
        }

        public ICommand RemoveNoteCommand
        {
            get { return this.removeNoteCommand ?? (this.removeNoteCommand = new RelayCommand(a => this.NewNotes.Remove(this.SelectedNewNote))); }
        }

        /// <summary>Reads the note types of the qualifiers file.</summary>
        public void LoadNoteTypes(string configFile, Gds gds)
        {
            this.NoteTypes.Clear();
            foreach (NoteQualifierModel qualifier in NotepadQualifiersViewModel.ReadQualifiers(configFile))
            {
                this.NoteTypes.Add(qualifier);
            }
        }

        /// <summary>Shows the booking file's remarks.</summary>
        public void LoadBookingFile(BookingFile file, Gds gds)
        {
            this.bookingFile = file;
            this.RefreshDescriptionRemarks(gds);
        }

        /// <summary>Lists the booking file's remarks again, with the descriptions of the current note types.</summary>
        public void RefreshDescriptionRemarks(Gds gds)
        {
            this.DescriptionRemarks.Clear();
            if (this.bookingFile == null || this.bookingFile.Remarks == null)
            {
                return;
            }

            foreach (BookingFileRemark remark in this.bookingFile.Remarks)
            {
                NoteQualifierModel type = this.NoteTypes.FirstOrDefault(t => t.Code == remark.Category);
                this.DescriptionRemarks.Add(type == null ? remark.Text : type.Description + ": " + remark.Text);
            }
        }

        /// <summary>Adds a note of the selected type with the typed text; empty text is refused.</summary>
        public bool AddNote()
        {
            string text = (this.NoteText ?? string.Empty).Trim().ToUpperInvariant();
            if (text.Length == 0)
            {
                return false;
            }

            this.NewNotes.Add(new NotesEntryModel { Qualifier = this.SelectedNoteType == null ? string.Empty : this.SelectedNoteType.Code, Text = text });
            this.NoteText = null;
            this.OnPropertyChanged("NoteText");
            return true;
        }

        /// <summary>Adds a copy of a note from the history.</summary>
        public void AddNoteFromHistorical(NotesEntryModel note)
        {
            if (note != null)
            {
                this.NewNotes.Add(new NotesEntryModel { Qualifier = note.Qualifier, Text = note.Text });
            }
        }

        /// <summary>The notes of the last save, for the history (each given once).</summary>
        public IEnumerable<NotesEntryModel> GetReadyForHistoryNotes()
        {
            var notes = this.savedNotes.ToList();
            this.savedNotes.Clear();
            return notes;
        }

        /// <summary>Takes the new notes to be saved: they move to the saved list kept for the history.</summary>
        internal List<NotesEntryModel> TakeNewNotes()
        {
            var notes = this.NewNotes.ToList();
            this.NewNotes.Clear();
            this.savedNotes.AddRange(notes);
            return notes;
        }
    }
}
