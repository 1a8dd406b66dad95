using System;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.BookingFileRemarks.Models
{
    /// <summary>A notepad note: its qualifier (note type) and text.</summary>
    [Serializable]
    public class NotesEntryModel
    {
        /// <summary>Code of the note type (empty for a plain note).</summary>
        public string Qualifier { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Qualifier) ? this.Text : this.Qualifier + " " + this.Text;
        }
    }

    /// <summary>A note type of the notepad qualifiers file: its code and description.</summary>
    public class NoteQualifierModel
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return this.Code + " - " + this.Description;
        }
    }
}
