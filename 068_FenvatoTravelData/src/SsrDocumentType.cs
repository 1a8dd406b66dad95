using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR document type
    /// </summary>
    public class SsrDocumentType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrDocumentType" /> class.
        /// </summary>
        internal SsrDocumentType()
        {
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; internal set; }

        /// <summary>
        /// Retrieves the Document types by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrDocumentType.</returns>
        public static IEnumerable<SsrDocumentType> RetrieveAll()
        {
            // Text is taken from the cached Name column of each document type row.
            var ssrDocumentTypeRows = CacheHelper.GetSsrDocumentTypes();
            var ssrDocumentTypes = new List<SsrDocumentType>();
            foreach (CacheDataset.SsrDocumentTypesRow ssrDocumentTypeRow in ssrDocumentTypeRows)
            {
                var result = new SsrDocumentType();
                result.Code = ssrDocumentTypeRow.Code;
                result.Text = ssrDocumentTypeRow.Name;
                ssrDocumentTypes.Add(result);
            }
            return ssrDocumentTypes;
        }

        /// <summary>
        /// If Document Type has Code and Name 
        /// return with Code - Name format
        /// ex: G - Green Card
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With Code or Text null or empty, the type name is returned instead of a half-filled
            // label.
            if (string.IsNullOrEmpty(Code) || string.IsNullOrEmpty(Text))
            {
                return base.ToString();
            }
            else
            {
                // For example, Code "G" and Text "Green Card" give "G - Green Card".
                return Code + " - " + Text;
            }
        }
    }
}
