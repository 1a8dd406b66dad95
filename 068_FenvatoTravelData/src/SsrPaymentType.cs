using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR payment type
    /// </summary>
    public class SsrPaymentType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrPaymentType" /> class.
        /// </summary>
        internal SsrPaymentType()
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
        /// Retrieves the payment types by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrPaymentType.</returns>
        public static IEnumerable<SsrPaymentType> RetrieveAll()
        {
            // Text is taken from the cached Name column of each payment type row.
            var ssrPaymentTypeRows = CacheHelper.GetSsrPaymentTypes();
            var ssrPaymentTypes = new List<SsrPaymentType>();
            foreach (CacheDataset.SsrPaymentTypesRow ssrPaymentTypeRow in ssrPaymentTypeRows)
            {
                var result = new SsrPaymentType();
                result.Code = ssrPaymentTypeRow.Code;
                result.Text = ssrPaymentTypeRow.Name;
                ssrPaymentTypes.Add(result);
            }
            return ssrPaymentTypes;
        }

        /// <summary>
        /// If Payment Type has Code and Name 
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
