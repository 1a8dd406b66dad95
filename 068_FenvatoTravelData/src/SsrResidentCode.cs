using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR resident code
    /// </summary>
    public class SsrResidentCode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrResidentCode" /> class.
        /// </summary>
        internal SsrResidentCode()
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
        /// Retrieves the resident codes by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrResidentCode.</returns>
        public static IEnumerable<SsrResidentCode> RetrieveAll()
        {
            // Text is taken from the cached Name column of each resident code row.
            var ssrResidentCodeRows = CacheHelper.GetSsrResidentCodes();
            var ssrResidentCodes = new List<SsrResidentCode>();
            foreach (CacheDataset.SsrResidentCodesRow ssrResidentCodeRow in ssrResidentCodeRows)
            {
                var result = new SsrResidentCode();
                result.Code = ssrResidentCodeRow.Code;
                result.Text = ssrResidentCodeRow.Name;
                ssrResidentCodes.Add(result);
            }
            return ssrResidentCodes;
        }

        /// <summary>
        /// If ssr resident code has Code and Name 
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
                // Produces the "Code - Name" label used for display.
                return Code + " - " + Text;
            }
        }
    }
}
