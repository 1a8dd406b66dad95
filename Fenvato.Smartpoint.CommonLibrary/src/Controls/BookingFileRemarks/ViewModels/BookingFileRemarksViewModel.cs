using System;
using System.Collections.Generic;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels
{
    /// <summary>
    /// The booking file remarks dialog (notepad, reminders, travel components, invoice remarks,
    /// account codes). The notepad notes entered are saved to the booking file as one
    /// transaction; <see cref="ChangesSaved"/> follows each save.
    /// </summary>
    public class BookingFileRemarksViewModel : SimpleViewModelBase
    {
        private int selectedTabIndex;

        public BookingFileRemarksViewModel()
        {
            this.BfrNotesEntryViewModel = new BfrNotesEntryViewModel();
        }

        /// <summary>Raised after the notes were sent to the host.</summary>
        public event EventHandler ChangesSaved;

        /// <summary>The booking file transaction of the host connection.</summary>
        public ITransaction Factory { get; set; }

        public int SelectedTabIndex
        {
            get { return this.selectedTabIndex; }
            set { this.selectedTabIndex = value; this.OnPropertyChanged("SelectedTabIndex"); }
        }

        public BfrNotesEntryViewModel BfrNotesEntryViewModel { get; private set; }

        /// <summary>Opens the notepad qualifiers dialog.</summary>
        public ICommand NotepadQualifiersShowWindowCommand { get; private set; }

        /// <summary>Opens the notepad history dialog.</summary>
        public ICommand NotepadHistoryShowWindowCommand { get; private set; }

        /// <summary>The host's answer to the last save; null until one is sent.</summary>
        public BookingFileResponse Response { get; private set; }

        /// <summary>Opens the dialog on the booking file, on the tab given, with the note types of the qualifiers file.</summary>
        public void LoadData(BookingFile bookingFile, Gds gds, int tabIndex, ICommand notepadQualifiersShowWindowCommand, string qualifiersFile, ICommand notepadHistoryShowWindowCommand)
        {
            this.SelectedTabIndex = Math.Max(0, tabIndex);
            this.NotepadQualifiersShowWindowCommand = notepadQualifiersShowWindowCommand;
            this.NotepadHistoryShowWindowCommand = notepadHistoryShowWindowCommand;
            this.BfrNotesEntryViewModel.LoadNoteTypes(qualifiersFile, gds);
            this.BfrNotesEntryViewModel.LoadBookingFile(bookingFile, gds);
        }

        /// <summary>Sends the new notes as remarks of their note type; nothing is sent when there are none.</summary>
        public void Save()
        {
            if (this.Factory == null || this.BfrNotesEntryViewModel.NewNotes.Count == 0)
            {
                return;
            }

            List<NotesEntryModel> notes = this.BfrNotesEntryViewModel.TakeNewNotes();
            this.Factory.ClearTransaction();
            foreach (NotesEntryModel note in notes)
            {
                this.Factory.AddNodeToTransaction(new BookingFileRemark(note.Qualifier ?? string.Empty, note.Text), TransactionAction.Add);
            }

            this.Response = this.Factory.SendTransactionRequest();
            var handler = this.ChangesSaved;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
