/*
 * Drives the special services dialog and the booking file remarks dialog against
 * RecordingTransaction, which logs each call as one string. Each test can then assert the exact
 * clear, add and send sequence that one Save produces, or that nothing was sent at all. Each
 * dialog gets its transaction and booking file through LoadData or the Factory property before
 * entries are added. The qualifiers test writes a real file in a per-test temporary folder and
 * reads it back through a second view model. Dispose removes that folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models;
using Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.SpecialServices.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Xunit;

namespace Fenvato.Tests.CommonLibrary
{
    /// <summary>
    /// The special services and booking file remarks dialogs: what they send to the booking file
    /// as one transaction, and the notepad qualifiers file and history they keep.
    /// </summary>
    public class RemarksAndServicesTests : IDisposable
    {
        /// <summary>
        /// The name is new for every instance, and xUnit builds a new instance for every test, so
        /// each test gets its own folder and no test can see another's qualifiers file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "cl-remarks-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Only a test that writes a file creates the folder, so this check keeps
            // Directory.Delete from throwing DirectoryNotFoundException after the other tests.
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        [Fact]
        public void Added_special_services_are_sent_as_one_transaction()
        {
            var transaction = new RecordingTransaction();
            var dialog = new SpecialServicesViewModel();
            // An empty passenger list is enough for special services, and the refusal test even
            // passes null in its place.
            dialog.LoadData(transaction, new BookingFile(), 1, Gds.Apollo, null, null, null, new ReadOnlyCollection<Person>(new List<Person>()), null);

            // The codes are typed in lower case, and the stored SSR comes back upper-cased as
            // VGML, as asserted below.
            dialog.NewSsrCode = "vgml";
            dialog.NewCarrierCode = "ua";
            dialog.NewText = "vegetarian";
            Assert.True(dialog.AddManualSsr());
            // The OSI reuses the form's carrier and text fields, so no SSR code is typed for it.
            dialog.NewCarrierCode = "YY";
            dialog.NewText = "vip";
            Assert.True(dialog.AddOsi());
            // Neither Add call touches the transaction; only Save does, with one clear, add and
            // send sequence.
            dialog.Save();

            // Clear comes first, then one Add per entry named by its model type in the order the
            // entries were added, and Send comes last.
            Assert.Equal(new[] { "Clear", "Add BookingFileManualSsr", "Add BookingFileOtherSupplementaryInformation", "Send" }, transaction.Calls);
            Assert.Equal("VGML", dialog.ManualSSRs.Single().Code);
            // Assert.Same proves that the dialog keeps the very object that SendTransactionRequest
            // returned.
            Assert.Same(transaction.Response, dialog.Response);
        }

        [Fact]
        public void An_invalid_special_service_is_refused_and_nothing_is_sent()
        {
            var transaction = new RecordingTransaction();
            var dialog = new SpecialServicesViewModel();
            dialog.LoadData(transaction, new BookingFile(), 1, Gds.Apollo, null, null, null, null, null);

            // Two letters break the four-letter rule, so the SSR is refused, its reason goes to
            // ErrorMessage and nothing is added.
            dialog.NewSsrCode = "VG";
            dialog.NewCarrierCode = "UA";
            Assert.False(dialog.AddManualSsr());
            Assert.Equal("SSR CODE MUST BE FOUR LETTERS", dialog.ErrorMessage);

            dialog.NewSsrCode = "VGML";
            Assert.True(dialog.AddManualSsr());
            // DeleteSelected acts on the selection of the current tab, so the test first switches
            // to tab index 1 and selects the SSR.
            dialog.SelectedTabIndex = 1;
            dialog.SelectedManualSsr = dialog.ManualSSRs.Single();
            dialog.DeleteSelected();
            // An entry that is added and then deleted before Save leaves no change, and Save then
            // sends nothing, not even Clear.
            dialog.Save();

            // An empty Calls list proves that the transaction was never touched.
            Assert.Empty(dialog.ManualSSRs);
            Assert.Empty(transaction.Calls);
        }

        [Fact]
        public void Notepad_notes_are_saved_as_remarks_and_handed_to_the_history_once()
        {
            var transaction = new RecordingTransaction();
            // This dialog takes its transaction through the Factory property instead of through
            // LoadData.
            var dialog = new BookingFileRemarksViewModel { Factory = transaction };
            // The qualifiers path points into the fresh folder, where no file has been written.
            dialog.LoadData(new BookingFile(), Gds.Apollo, 0, null, Path.Combine(this.folder, "none.xml"), null);
            int saves = 0;
            // The counter proves that one Save raises ChangesSaved exactly once.
            dialog.ChangesSaved += (s, e) => saves++;

            dialog.BfrNotesEntryViewModel.NoteText = "call back tomorrow";
            Assert.True(dialog.BfrNotesEntryViewModel.AddNote());
            // A note taken from history keeps its qualifier, and the qualifier is written before
            // the note's text when the note is read back.
            dialog.BfrNotesEntryViewModel.AddNoteFromHistorical(new NotesEntryModel { Qualifier = "H", Text = "HOTEL NOTE" });
            dialog.Save();

            Assert.Equal(1, saves);
            Assert.Equal(new[] { "Clear", "Add BookingFileRemark", "Add BookingFileRemark", "Send" }, transaction.Calls);
            // The free note is upper-cased and has no prefix, while the historical note reads as
            // its qualifier, a space, then its text.
            Assert.Equal(new[] { "CALL BACK TOMORROW", "H HOTEL NOTE" }, dialog.BfrNotesEntryViewModel.GetReadyForHistoryNotes().Select(n => n.ToString()));
            // The notes are handed over only once: a second call returns nothing, so the history
            // never receives the same notes twice.
            Assert.Empty(dialog.BfrNotesEntryViewModel.GetReadyForHistoryNotes());
        }

        [Fact]
        public void Saved_qualifiers_are_written_to_their_file_and_read_back_as_note_types()
        {
            string file = Path.Combine(this.folder, "qualifiers.xml");
            // The view model keeps this path. Save writes the qualifiers there and raises
            // QualifiersFileSave with it.
            var qualifiers = new NotepadQualifiersViewModel(file, Gds.Apollo);
            string announced = null;
            // The handler casts the event args to FileSystemEventArgs to read the path that was
            // announced.
            qualifiers.QualifiersFileSave += (s, e) => announced = ((FileSystemEventArgs)e).FullPath;

            qualifiers.NewCode = "h";
            qualifiers.NewDescription = "Hotel";
            Assert.True(qualifiers.Add());
            // Codes are upper-cased before they are compared: h was stored as H, so adding H again
            // is refused as a duplicate.
            qualifiers.NewCode = "H";
            Assert.False(qualifiers.Add());
            qualifiers.Save();

            Assert.True(qualifiers.SavedChanges);
            // The announced path is the full path of the qualifiers file.
            Assert.Equal(Path.GetFullPath(file), announced);
            var notes = new BfrNotesEntryViewModel();
            notes.LoadNoteTypes(file, Gds.Apollo);
            // A note type reads as its code, a dash, then its description, which proves that the
            // saved file loads back into BfrNotesEntryViewModel.
            Assert.Equal("H - Hotel", notes.NoteTypes.Single().ToString());
        }

        /// <summary>A booking file transaction that records what it is given.</summary>
        private sealed class RecordingTransaction : ITransaction
        {
            /// <summary>
            /// Every overload appends one entry: the TransactionAction name plus the model's type
            /// name, or a fixed word for the person and e-mail overloads.
            /// </summary>
            public List<string> Calls { get; } = new List<string>();

            /// <summary>
            /// GetUninitializedObject builds the response without running any constructor. The
            /// tests need only one fixed instance, so they can check which object the dialog keeps.
            /// </summary>
            public BookingFileResponse Response { get; } = (BookingFileResponse)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(BookingFileResponse));

            public void AddNodeToTransaction<T>(T transactionObject, TransactionAction action)
            {
                // typeof(T) is the static type argument, so a model passed as a base type would be
                // logged under the base type's name.
                this.Calls.Add(action + " " + typeof(T).Name);
            }

            public void AddNodeToTransaction<T>(T previousTransactionObject, T transactionObject, TransactionAction action)
            {
                this.Calls.Add(action + " " + typeof(T).Name);
            }

            public void AddNodeToTransaction<T>(Collection<T> transactionObject, TransactionAction action)
            {
                this.Calls.Add(action + " " + typeof(T).Name);
            }

            public void AddNodeToTransaction(Person transactionObject, TransactionAction action, bool modifyNameRemark, bool onlyForRestrictedCarrierNameChange = false)
            {
                this.Calls.Add(action + " Person");
            }

            public void AddNodeToTransaction(Person previousTransactionObject, Person transactionObject, TransactionAction action, bool modifyNameRemark)
            {
                this.Calls.Add(action + " Person");
            }

            public void AddNodeToTransaction(Collection<Person> transactionObject, int lastEmailNumber)
            {
                this.Calls.Add("Persons");
            }

            public void AddNodeToTransaction(Person transactionObject, int lastEmailNumber)
            {
                this.Calls.Add("Person");
            }

            public void AddNodeToTransaction(Collection<BookingFileEmailAddress> transactionObject, int lastEmailNumber)
            {
                this.Calls.Add("Emails");
            }

            public void AddNodeToTransaction<T>(T transactionObject, Segment segment, TransactionAction action)
            {
                this.Calls.Add(action + " " + typeof(T).Name);
            }

            public void AddNodeToTransaction(Person passenger, Collection<FrequentFlyer> frequentFlyers, TransactionAction action)
            {
                this.Calls.Add(action + " FrequentFlyers");
            }

            public BookingFileResponse SendTransactionRequest()
            {
                this.Calls.Add("Send");
                // The same Response is returned for every send.
                return this.Response;
            }

            public void ClearTransaction()
            {
                this.Calls.Add("Clear");
            }
        }
    }
}
