/*
 * Describes which passenger details an APIS rule asks for: three nullable flags, a key, a level
 * and a required-document type, plus a list of documents. The flags and key are set only through
 * the constructors or internal setters, and the two static factories are the public way to fill
 * them. Documents are exposed read-only through Documents, while AddDocument writes to the private
 * list behind it after a count check. AddDocument returns that check's error text, and a null or
 * empty result means the document was stored.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class APISRequirement
    {
        /// <summary>
        /// Paired fields: the mutable list receives additions and the read-only collection is what
        /// callers see. Both getters below hand the same pair to the shared helper before reading
        /// either one.
        /// </summary>
        private ReadOnlyCollection<Document> _readOnlyDocuments;
        private List<Document> _underlyingDocuments;

        /// <summary>
        /// Leaves every property null, so a requirement built this way says nothing about which
        /// details are needed.
        /// </summary>
        public APISRequirement()
        {
        }

        public APISRequirement(bool? dateOfBirthRequired,
                               bool? genderRequired,
                               bool? nationalityRequired,
                               string key,
                               LevelType? level,
                               RequiredDocumentType? requiredDocumentsType)
        {
            DateOfBirthRequired = dateOfBirthRequired;
            GenderRequired = genderRequired;
            NationalityRequired = nationalityRequired;
            Key = key;
            Level = level;
            RequiredDocumentType = requiredDocumentsType;
        }

        public bool? DateOfBirthRequired { get; internal set; }
        public bool? GenderRequired { get; internal set; }
        public bool? NationalityRequired { get; internal set; }
        public string Key { get; internal set; }
        public LevelType? Level { get; internal set; }
        public RequiredDocumentType? RequiredDocumentType { get; internal set; }

        /// <summary>
        /// Private write path for Documents. The add methods go through this getter, so the same
        /// helper call precedes every change to the list.
        /// </summary>
        private List<Document> UnderlyingDocuments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDocuments, ref _readOnlyDocuments);
                return _underlyingDocuments;
            }
        }

        public ReadOnlyCollection<Document> Documents
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingDocuments, ref _readOnlyDocuments);
                return _readOnlyDocuments;
            }
        }

        /// <summary>
        /// Asks the validator whether one more document fits, passing 1 as the number being added
        /// and 400 as the limit. The document is added only when the returned error is null or
        /// empty, and the same string is returned so the caller can tell a rejected add from a
        /// stored one.
        /// </summary>
        public string AddDocument(Document document)
        {
            Verify.ArgumentIsNotNull("document", document);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingDocuments, string.Empty, "Document", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingDocuments.Add(document);
            }

            return error;
        }

        /// <summary>
        /// Batch variant: the validator sees the whole batch count (3 for three documents) rather
        /// than 1, and AddRange runs only on an empty result. Either every document in the batch is
        /// added or none is, and individual items are not null-checked here, unlike in the single
        /// overload.
        /// </summary>
        public string AddDocument(ICollection<Document> documents)
        {
            Verify.ArgumentIsNotNull("documents", documents);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingDocuments, string.Empty, "Document", documents.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingDocuments.AddRange(documents);
            }

            return error;
        }

        /// <summary>
        /// Creates a Passenger Requirement with the specified Level and Required Document Type.
        /// </summary>
        public static APISRequirement CreatePassengerRequirement(LevelType level, RequiredDocumentType requiredDocumentType)
        {
            // Fills only level and document type; the three flags and Key stay null.
            return new APISRequirement(null, null, null, null, level, requiredDocumentType);
        }

        /// <summary>
        /// Creates a Passenger Requirement with the specified Date of Birth, Gender, Nationality, Key, Level and Required Document Type.
        /// </summary>
        public static APISRequirement CreatePassengerRequirement(bool dateOfBirthRequired, bool genderRequired, bool nationalityRequired, string key, LevelType level, RequiredDocumentType requiredDocumentType)
        {
            // The non-nullable flags, level and type are stored into nullable properties, so all
            // of them hold a value; Key is stored as given and may still be null.
            return new APISRequirement(dateOfBirthRequired, genderRequired, nationalityRequired, key, level, requiredDocumentType);
        }
    }
}
