using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Provides meta-data about a specific document that has been created.  For example, if a TMU has a limit condition, the Gateway may create more than one document.
    /// Each document is assigned with a meta-identifier that describes the type of document, the sequence of the document, and the level of the document.
    /// </summary>
    public class Document
    {
        /// <summary>
        /// Constructor for the Document class.
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// Constructor for a new instance of a document with the initial values heled within the values.
        /// </summary>
        /// <param name="sequence">Indicates the sequence of the document.</param>
        /// <param name="documentType">Document type that describes the type of document.</param>
        /// <param name="level">Describes the specific level of the document being generated.</param>
        public Document(int? sequence, DocumentType? documentType, LevelType? level)
        {
            //Assign the local properties.
            Sequence = sequence;
            // Any of the three values may be null. The CreateDocument overloads use null for
            // whichever parts they do not take.
            DocumentType = documentType;
            // The setters are internal, so this constructor, or code in the same assembly, is the
            // way to populate Level from outside.
            Level = level;
        }

        #region Properties

        /// <summary>
        /// The Sequence indicator provides the position of the document when multiple documents are returned from the entry document source. For example, document one of three.
        /// </summary>
        public int? Sequence { get; internal set; }

        /// <summary>
        /// The DocumentType identifier provides information about the specific type of document that was created.  Currently supported documents are TMU and Electronic Ticket Documents.
        /// </summary>
        public DocumentType? DocumentType { get; internal set; }

        /// <summary>
        /// The Level identifier provides the level of the document.  There are three specific levels:  Top Level, Air Level, and Non-Air Level.
        /// </summary>
        public LevelType? Level { get; internal set; }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="documentType">Document type that describes the type of document.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(DocumentType documentType)
        {
            //Return the document.
            return new Document(null, documentType, null);
        }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="sequence">Indicates the sequence of the document.</param>
        /// <param name="documentType">Document type that describes the type of document.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(int sequence, DocumentType documentType)
        {
            //Return the document.
            return new Document(sequence, documentType, null);
        }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="level">Describes the specific level of the document being generated.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(LevelType level)
        {
            //Return the document.
            return new Document(null, null, level);
        }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="sequence">Indicates the sequence of the document.</param>
        /// <param name="level">Describes the specific level of the document being generated.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(int sequence, LevelType level)
        {
            //Return the document.
            return new Document(sequence, null, level);
        }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="documentType">Document type that describes the type of document.</param>
        /// <param name="level">Describes the specific level of the document being generated.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(DocumentType documentType, LevelType level)
        {
            //Return the document.
            return new Document(null, documentType, level);
        }

        /// <summary>
        /// This method helps to create an initial instance of a document with the provided information. This ensures that the Document class is the only mechanism to create a new document.
        /// </summary>
        /// <param name="sequence">Indicates the sequence of the document.</param>
        /// <param name="documentType">Document type that describes the type of document.</param>
        /// <param name="level">Describes the specific level of the document being generated.</param>
        /// <returns>Returns a new instance of a document.</returns>
        public Document CreateDocument(int sequence, DocumentType documentType, LevelType level)
        {
            //Return the document.
            return new Document(sequence, documentType, level);
        }

        #endregion

    }

}
