using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents an SSR gender
    /// </summary>
    public class SsrGender
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SsrGender" /> class.
        /// </summary>
        internal SsrGender()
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
        /// Retrieves the genders by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SsrGender.</returns>
        public static IEnumerable<SsrGender> RetrieveAll()
        {
            // Text is taken from the cached Name column of each gender row.
            var ssrGenderRows = CacheHelper.GetSsrGenders();
            var ssrGenders = new List<SsrGender>();
            foreach (CacheDataset.SsrGendersRow ssrGenderRow in ssrGenderRows)
            {
                var result = new SsrGender();
                result.Code = ssrGenderRow.Code;
                result.Text = ssrGenderRow.Name;
                ssrGenders.Add(result);
            }
            return ssrGenders;
        }

        /// <summary>
        /// If Gender has Code and Name 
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
                // For example, Code "F" and Text "Female" give "F - Female".
                return Code + " - " + Text;
            }
        }
    }
}
