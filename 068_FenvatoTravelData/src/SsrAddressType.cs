using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR address type
    /// </summary>
    public class SsrAddressType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrAddressType" /> class.
        /// </summary>
        internal SsrAddressType()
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
        /// Retrieves the address types by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrAddressType.</returns>
        public static IEnumerable<SsrAddressType> RetrieveAll()
        {
            // Text is taken from the cached Name column, not a Text column.
            var ssrAddressTypeRows = CacheHelper.GetSsrAddressTypes();
            var ssrAddressTypes = new List<SsrAddressType>();
            foreach (CacheDataset.SsrAddressTypesRow ssrAddressTypeRow in ssrAddressTypeRows)
            {
                var result = new SsrAddressType();
                result.Code = ssrAddressTypeRow.Code;
                result.Text = ssrAddressTypeRow.Name;
                ssrAddressTypes.Add(result);
            }
            return ssrAddressTypes;
        }

        /// <summary>
        /// If Address Type has Code and Name 
        /// return with Code - Name format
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
                // For example, Code "H" and Text "Home" give "H - Home".
                return Code + " - " + Text;
            }
        }
    }
}
