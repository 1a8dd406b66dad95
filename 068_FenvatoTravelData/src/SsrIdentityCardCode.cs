using System;
using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR identity card code
    /// </summary>
    public class SsrIdentityCardCode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrIdentityCardCode" /> class.
        /// </summary>
        internal SsrIdentityCardCode()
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
        /// Retrieves the identity card codes by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrIdentityCardCode.</returns>
        public static IEnumerable<SsrIdentityCardCode> RetrieveAll()
        {
            // Text is taken from the cached Name column of each identity card code row.
            var ssrIdentityCardCodeRows = CacheHelper.GetSsrIdentityCardCodes();
            var ssrIdentityCardCodes = new List<SsrIdentityCardCode>();
            foreach (CacheDataset.SsrIdentityCardCodesRow ssrIdentityCardCodeRow in ssrIdentityCardCodeRows)
            {
                var result = new SsrIdentityCardCode();
                result.Code = ssrIdentityCardCodeRow.Code;
                result.Text = ssrIdentityCardCodeRow.Name;
                ssrIdentityCardCodes.Add(result);
            }
            return ssrIdentityCardCodes;
        }

        /// <summary>
        /// If Ssr Identity card code has Code and Name 
        /// return with Code - Name format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // With Code or Text null or empty, the type name is returned instead of a half-filled
            // label, keeping list display readable.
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
