using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.CrypticConverter.Translation
{
    /// <summary>
    /// Contains information about a single set of formats to translate between
    /// </summary>
    internal class FormatTranslation
    {
        /// <summary>
        /// Formats starts empty; each Format element in the XML adds one pattern per host.
        /// </summary>
        internal FormatTranslation()
        {
            Formats = new List<FormatPattern>(); 
        }
        /// <summary>
        /// One or more "FormatPattern" elements describes the patterns for which this
        /// format is valid
        /// </summary>
        public List<FormatPattern> Formats { get; set; }
    }
}
