/*
 * Opens a modal dialog for editing remarks on the current booking file, but only when the
 * connection uses the Elsavan desktop factory, and links its view model to two child dialogs: one
 * for notepad qualifiers and one for notepad history. The opened view model is kept in a static
 * field so the closing handler can refresh the PNR and detach handlers. Each time the view model
 * reports saved changes, newly entered notes are appended to a history collection in general
 * storage. The history dialog works on a copy of that collection, and saving the qualifiers file
 * updates the user setting that holds its path.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using SPmodel = Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using TravelData = Fenvato.TravelData;
using TravelDataFactory = Fenvato.TravelData.Factory;
using MvvmHelper = Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Helpers {
    /// <summary> Helper class for creating and saving data a booking file remarks</summary>
    public static class CreateBookingFileRemarkWindow {
        #region Fields

        /// <summary> Booking file remarks </summary>
        private static SPmodel.ViewModels.BookingFileRemarksViewModel bookingViewModel;

        #endregion

        #region Methodos BookingFileRemarks

        /// <summary>
        /// Displays the View as a dialog
        /// </summary>
        /// <param name="tabIndex">Tab  to show on open</param>
        public static void BookingFileRemarksWindow(int tabIndex) {
            // The dialog is only offered for the Elsavan desktop factory, and the cast below
            // depends on this check. With any other factory, or when no booking file is current,
            // nothing is shown.
            if (UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory is TravelDataFactory.ElsavanDesktopFactory) {
                // The factory is asked for its current booking file; a null result skips the whole
                // dialog.
                TravelData.BookingFile bookingFileData = GetBookingFile();
                if (bookingFileData != null) {
                    var gds = UIHelper.Instance.CurrentTEControl.Gds;
                    var bookingFileRemarksWindow = UIHelper.Instance.CreateNewSmartDialogWindow(SmartWindowNames.BookingFileRemarksWindow);
                    // The Sapphire GDS gets the PNR title; every other GDS gets the booking file
                    // remark title.
                    bookingFileRemarksWindow.Title = gds == TravelData.Gds.Sapphire
                                                         ? Properties.Resources.PNR_WINDOW_TITLE
                                                         : Properties.Resources.BOOKINGFILEREMARK_WINDOW_TITLE;
                    bookingFileRemarksWindow.ResizeMode = ResizeMode.NoResize;
                    bookingFileRemarksWindow.SizeToContent = SizeToContent.WidthAndHeight;
                    // The owner is derived from the current terminal window, so the dialog is tied
                    // to that window rather than floating independently.
                    bookingFileRemarksWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

                    var bookingFileRemarksControl = new SPmodel.Views.BookingFileRemarksControl();
                    // The control creates its own view model as DataContext; the cast assumes it
                    // is a BookingFileRemarksViewModel and throws otherwise.
                    var bookingFileRemarksViewModel = (SPmodel.ViewModels.BookingFileRemarksViewModel)bookingFileRemarksControl.DataContext;
                    // This cast holds because the enclosing check already matched
                    // ElsavanDesktopFactory.
                    bookingFileRemarksViewModel.Factory = (TravelDataFactory.ElsavanDesktopFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

                    // Both commands capture this window and view model, so child dialogs are owned
                    // by it and update this particular instance.
                    ICommand bfrNotesEntryNotepadQualifiersShowWindowCommand = new MvvmHelper.RelayCommand(x => BfrNotesEntryNotepadQualifiersShowWindowCommand(bookingFileRemarksWindow));
                    ICommand bfrNotesEntryNotepadHistoryShowWindowCommand = new MvvmHelper.RelayCommand(x => BfrNotesEntryNotepadHistoryShowWindowCommand(bookingFileRemarksViewModel, bookingFileRemarksWindow));
                    // The qualifiers path is passed exactly as stored in settings, which may be
                    // relative; only the qualifiers dialog resolves it against the local app data
                    // folder.
                    bookingFileRemarksViewModel.LoadData(bookingFileData, gds, tabIndex, bfrNotesEntryNotepadQualifiersShowWindowCommand, Settings.Default.CustomNotepadQualifiersFile, bfrNotesEntryNotepadHistoryShowWindowCommand);
                    bookingFileRemarksWindow.Content = bookingFileRemarksControl;
                    // Subscribed for the dialog's lifetime; the closing handler removes it again.
                    bookingFileRemarksViewModel.ChangesSaved += SaveNewEnteredNotesInGeneralStorage;
                    bookingFileRemarksWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    bookingFileRemarksWindow.ResizeMode = ResizeMode.NoResize;
                    // Each call overwrites this static field, so the closing handler only ever
                    // sees the most recently opened view model.
                    bookingViewModel = bookingFileRemarksViewModel;
                    bookingFileRemarksWindow.Closing += BookingFileRemarksWindowClosing;

                    // ShowDialog blocks until the window closes; the returned result is not used.
                    bool? resultBfrWindow = bookingFileRemarksWindow.ShowDialog();
                }
            }
        }

        /// <summary> Booking File Remarks Window Closing</summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private static void BookingFileRemarksWindowClosing(object sender, System.ComponentModel.CancelEventArgs e) {
            // The sender is assumed to be an ISmartDialogWindow, the type created in
            // BookingFileRemarksWindow.
            var win = (ISmartDialogWindow)sender;

            // The booking file is re-read only when the view model holds a non-null Response;
            // closing without one leaves the current booking file as it was.
            if (bookingViewModel != null && bookingViewModel.Response != null) {
                RefreshPNR();
            }

            // Detaching both handlers keeps the closed window and its view model from receiving
            // events or being held by the static handlers.
            win.Closing -= BookingFileRemarksWindowClosing;
            bookingViewModel.ChangesSaved -= SaveNewEnteredNotesInGeneralStorage;
        }

        /// <summary> Notepad Qualifiers Show Window Command</summary>
        /// <param name="bookingFileRemarksWindow">Booking file remarks</param>
        private static void BfrNotesEntryNotepadQualifiersShowWindowCommand(ISmartDialogWindow bookingFileRemarksWindow) {
            var notepadQualifiersWindow = UIHelper.Instance.CreateNewSmartDialogWindow(SmartWindowNames.NotepadQualifiersWindow);
            notepadQualifiersWindow.Title = Properties.Resources.NOTEPADQUALIFIERS_WINDOW_TITLE;
            notepadQualifiersWindow.ResizeMode = ResizeMode.NoResize;
            notepadQualifiersWindow.SizeToContent = SizeToContent.WidthAndHeight;
            notepadQualifiersWindow.Owner = UIHelper.Instance.GetOwnerWindow(bookingFileRemarksWindow);
            var notepadQualifiersControl = new SPmodel.Views.NotepadQualifiersControl();
            string configFile = Settings.Default.CustomNotepadQualifiersFile;

            // The view model starts with the raw settings value; the path is corrected below
            // before the window is shown.
            var qualifiersViewModel = new SPmodel.ViewModels.NotepadQualifiersViewModel(configFile, UIHelper.Instance.CurrentTEControl.Gds);

            // A relative setting such as "q.xml" becomes the local app data folder path plus
            // "\q.xml"; a rooted path is left unchanged.
            if (!Path.IsPathRooted(configFile)) {
                qualifiersViewModel.ConfigFile = UIHelper.Instance.LocalAppDataFolder.FullName + @"\" + configFile;
            }
            notepadQualifiersControl.DataContext = qualifiersViewModel;

            notepadQualifiersWindow.Content = notepadQualifiersControl;
            notepadQualifiersWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            notepadQualifiersWindow.ResizeMode = ResizeMode.NoResize;

            // Each qualifiers window adds one subscription and removes it on Closing, so handlers
            // do not accumulate across openings.
            qualifiersViewModel.QualifiersFileSave += NotepadQualifiersViewModelOnQualifiersFileSave;
            notepadQualifiersWindow.Closing += (a, b) => {
                qualifiersViewModel.QualifiersFileSave -= NotepadQualifiersViewModelOnQualifiersFileSave;

                // Only after a save are note types reloaded from the resolved ConfigFile into the
                // remarks window's notes entry, reached through its Content and DataContext, and
                // the description remarks refreshed for the current GDS.
                if (qualifiersViewModel.SavedChanges) {
                    var bookingFileRemarksControlDataContext = (SPmodel.ViewModels.BookingFileRemarksViewModel)((SPmodel.Views.BookingFileRemarksControl)bookingFileRemarksWindow.Content).DataContext;
                    bookingFileRemarksControlDataContext.BfrNotesEntryViewModel.LoadNoteTypes(qualifiersViewModel.ConfigFile, UIHelper.Instance.CurrentTEControl.Gds);
                    bookingFileRemarksControlDataContext.BfrNotesEntryViewModel.RefreshDescriptionRemarks(UIHelper.Instance.CurrentTEControl.Gds);
                }
            };

            // Modal and nested inside the remarks dialog; control returns here only after this
            // window closes.
            bool? resultNotepad = notepadQualifiersWindow.ShowDialog();
        }

        /// <summary> Notepad History Show Window Command </summary>
        /// <param name="bookingFileRemarksViewModel">booking File Remarks View Model</param>
        private static void BfrNotesEntryNotepadHistoryShowWindowCommand(SPmodel.ViewModels.BookingFileRemarksViewModel bookingFileRemarksViewModel, ISmartDialogWindow bookingFileRemarksWindow) {
            var notepadHistoryWindow = UIHelper.Instance.CreateNewSmartDialogWindow(SmartWindowNames.NotepadHistoryWindow);
            notepadHistoryWindow.Title = Properties.Resources.NOTEPADHISTORY_WINDOW_TITLE;
            notepadHistoryWindow.ResizeMode = ResizeMode.NoResize;
            notepadHistoryWindow.SizeToContent = SizeToContent.WidthAndHeight;
            notepadHistoryWindow.Owner = UIHelper.Instance.GetOwnerWindow(bookingFileRemarksWindow);
            var notepadHistoryControl = new SPmodel.Views.NotepadHistoryControl();
            var notepadhistoryViewModel = new SPmodel.ViewModels.NotepadHistoryViewModel(Settings.Default.CustomNotepadQualifiersFile, UIHelper.Instance.CurrentTEControl.Gds);
            // The history view model receives a copy of the stored history, so edits in this
            // dialog reach storage only through SaveNotesCommand.
            notepadhistoryViewModel.LoadData(LoadHistoricNotesFromGeneralStorage());

            // Saving replaces the stored history under the shared ID with the dialog's whole
            // NotesCollection, including any removals; the success flag is ignored.
            notepadhistoryViewModel.SaveNotesCommand = new MvvmHelper.RelayCommand(a => {
                bool stored = CoreHelper.Instance.StoreValueInGeneralStorage(Constants.NOTEPAD_HISTORY_GENERALSTORAGE_ID, notepadhistoryViewModel.NotesCollection);
            });
            // Adds the currently selected historic note to the notes entry of the remarks view
            // model that opened this dialog.
            notepadhistoryViewModel.AddToPNRCommand = new MvvmHelper.RelayCommand(a => {
                bookingFileRemarksViewModel.BfrNotesEntryViewModel.AddNoteFromHistorical(notepadhistoryViewModel.NoteSelected);
            });
            notepadHistoryControl.DataContext = notepadhistoryViewModel;
            notepadHistoryWindow.Content = notepadHistoryControl;
            notepadHistoryWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            notepadHistoryWindow.ResizeMode = ResizeMode.NoResize;
            bool? result = notepadHistoryWindow.ShowDialog();
        }

        /// <summary> On qualifiers file save </summary>
        private static void NotepadQualifiersViewModelOnQualifiersFileSave(object sender, EventArgs eventArgs) {
            // The event args are cast to FileSystemEventArgs, so any other args type throws; the
            // saved file's full path becomes the new setting, Save persists it and Reload rereads
            // the stored settings.
            Settings.Default.CustomNotepadQualifiersFile = ((FileSystemEventArgs)eventArgs).FullPath;
            Settings.Default.Save();
            Settings.Default.Reload();
        }

        /// <summary>
        /// saves the new items entered in Data storage for further Retrieval
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="eventArgs">event args</param>
        private static void SaveNewEnteredNotesInGeneralStorage(object sender, EventArgs eventArgs) {
            var bfrViewModel = (SPmodel.ViewModels.BookingFileRemarksViewModel)sender;
            // Collects from the notes entry view model the notes it marks as ready for history.
            var newlyEnteredValues = bfrViewModel.BfrNotesEntryViewModel.GetReadyForHistoryNotes();
            // Nothing is read or written when there are no new notes.
            if (!newlyEnteredValues.IsEmpty()) {
                // A missing entry, or one of another type, yields null through "as" and a fresh
                // empty collection is started, which then replaces the stored value.
                var notepadHistoricNotes = CoreHelper.Instance.GetObjectFromGeneralStorage(Constants.NOTEPAD_HISTORY_GENERALSTORAGE_ID) as ObservableCollection<SPmodel.Models.NotesEntryModel>;
                if (notepadHistoricNotes == null) {
                    notepadHistoricNotes = new ObservableCollection<SPmodel.Models.NotesEntryModel>();
                }

                // New notes are appended in order with no duplicate check, so re-saving the same
                // note adds it again.
                foreach (var notesEntryModel in newlyEnteredValues) {
                    notepadHistoricNotes.Add(notesEntryModel);
                }
                bool stored = CoreHelper.Instance.StoreValueInGeneralStorage(Constants.NOTEPAD_HISTORY_GENERALSTORAGE_ID, notepadHistoricNotes);
            }
        }

        /// <summary> Create an historical notes collection from existing collection in Gs </summary>
        /// <returns> Historical notes collection </returns>
        private static ObservableCollection<SPmodel.Models.NotesEntryModel> LoadHistoricNotesFromGeneralStorage() {
            var historicNotesFromGs = CoreHelper.Instance.GetObjectFromGeneralStorage(Constants.NOTEPAD_HISTORY_GENERALSTORAGE_ID) as ObservableCollection<SPmodel.Models.NotesEntryModel>;

            // create a clone of the values, not the reference
            ObservableCollection<SPmodel.Models.NotesEntryModel> historicNotesCollection =
                historicNotesFromGs != null ? new ObservableCollection<SPmodel.Models.NotesEntryModel>(historicNotesFromGs) : new ObservableCollection<SPmodel.Models.NotesEntryModel>();
            // The returned collection is a new list, so adding or removing items leaves the stored
            // collection unchanged, while the note objects themselves are the same instances.
            return historicNotesCollection;
        }

        /// <summary> Get the BookingFile</summary>
        /// <returns> TravelData.BookingFile</returns>
        private static TravelData.BookingFile GetBookingFile() {
            var factory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

            // The result may be null; BookingFileRemarksWindow then shows nothing.
            TravelData.BookingFile bf = factory.RetrieveCurrentBookingFile();
            return bf;
        }

        /// <summary>
        /// Refresh PNR
        /// </summary>
        private static void RefreshPNR() {
            try {
                // The refreshed booking file is not used here; the call is made only for its
                // effect on the current terminal control.
                TravelData.BookingFile bla = PnrHelper.Instance.RefreshCurrentBookingFile(true, UIHelper.Instance.CurrentTEControl);
            }
            catch (Exception ex) {
                // Any exception is shown as an error message box instead of escaping from the
                // closing handler that calls this method.
                UIHelper.Instance.ShowMessageBox(ex.Message, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
