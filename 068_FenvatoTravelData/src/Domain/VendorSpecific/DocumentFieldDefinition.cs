using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Definition of a document field
    /// </summary>
    /// <remarks>
    /// DocumentFieldDefinition is restricted to Construct since there is no external surface support for it
    /// </remarks>
    public class DocumentFieldDefinition : FieldDefinition
    {
        /// <summary>
        /// The constructor is private, so instances come only from CreateDocumentFieldDefinition,
        /// which never passes null collections.
        /// </summary>
        DocumentFieldDefinition(RequiredFieldType type, RequirementState required, string condition, Type valueType, ICollection<DocumentType> requiredDocumentTypes, ICollection<DocumentType> supportedDocumentTypes)
            : base(type, required, condition, valueType)
        {
            // The caller's collections are stored as given, not copied, so later changes by the
            // caller show through these properties.
            RequiredDocumentTypes = requiredDocumentTypes;
            SupportedDocumentTypes = supportedDocumentTypes;
        }

        /// <summary>
        /// Optional required document type for this field defintion.
        /// If passed null, a newly instanced collection is provided.
        /// </summary>
        public ICollection<DocumentType> RequiredDocumentTypes { get; private set; }

        /// <summary>
        /// Optional supported document type for this field defintion.
        /// If passed null, a newly instanced collection is provided.
        /// </summary>
        public ICollection<DocumentType> SupportedDocumentTypes { get; private set; }

        /// <summary>
        /// Create a new document field definition info with the specified required document types and supported document types
        /// </summary>
        /// <param name="type">Type of information required</param>
        /// <param name="requiredDocumentTypes">Optional required document type for this field defintion</param>
        /// <param name="supportedDocumentTypes">Optional supported document type for this field defintion</param>                
        public static DocumentFieldDefinition CreateDocumentFieldDefinition(RequiredFieldType type, ICollection<DocumentType> requiredDocumentTypes, ICollection<DocumentType> supportedDocumentTypes)
        {
            // A null argument becomes an empty collection, so both properties are never null.
            var internalRequiredDocumentTypes = requiredDocumentTypes ?? new Collection<DocumentType>();
            var internalSupportedDocumentTypes = supportedDocumentTypes ?? new Collection<DocumentType>();

            // The requirement state is derived from the required list alone: any required type
            // makes the field Yes, an empty or null list makes it No. Conditional is never
            // produced here.
            if (internalRequiredDocumentTypes.Count > 0)
            {
                return new DocumentFieldDefinition(type, RequirementState.Yes, null, typeof(DocumentType), internalRequiredDocumentTypes, internalSupportedDocumentTypes);
            }
            return new DocumentFieldDefinition(type, RequirementState.No, null, typeof(DocumentType), internalRequiredDocumentTypes, internalSupportedDocumentTypes);
        }
    }
}
