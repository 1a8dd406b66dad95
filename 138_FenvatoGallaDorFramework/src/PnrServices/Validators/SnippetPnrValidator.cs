using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    /// <summary>
    /// Validator for the custom quality control check.
    /// This validator always returns false.
    /// </summary>
    internal sealed class SnippetPnrValidator : IPnrValidator
    {
        public string CommandText
        {
            get { return "CUSTOM QUALITY CONTROL"; }
        }

        /// <summary>
        /// Always fails, so the custom quality control entry is always reported.
        /// </summary>
        public bool Validate(BookingFile booking)
        {
            return false;
        }
    }
}
