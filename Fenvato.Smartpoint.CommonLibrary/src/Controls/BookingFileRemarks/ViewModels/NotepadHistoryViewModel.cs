using System.Collections.ObjectModel;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels
{
    /// <summary>
    /// The notepad history dialog: the notes entered before, to reuse one (its caller gives the
    /// commands that store the history and add the chosen note to the booking file).
    /// </summary>
    public class NotepadHistoryViewModel : SimpleViewModelBase
    {
        private NotesEntryModel noteSelected;

        public NotepadHistoryViewModel(string configFile, Gds gds)
        {
            this.NotesCollection = new ObservableCollection<NotesEntryModel>();
        }

        public ObservableCollection<NotesEntryModel> NotesCollection { get; private set; }

        public NotesEntryModel NoteSelected
        {
            get { return this.noteSelected; }
            set { this.noteSelected = value; this.OnPropertyChanged("NoteSelected"); }
        }

        public ICommand SaveNotesCommand { get; set; }

        public ICommand AddToPNRCommand { get; set; }

        /// <summary>Shows the notes given.</summary>
        public void LoadData(ObservableCollection<NotesEntryModel> notes)
        {
            this.NotesCollection = notes ?? new ObservableCollection<NotesEntryModel>();
            this.OnPropertyChanged("NotesCollection");
        }
    }
}
