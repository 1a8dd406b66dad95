/*
 * A text condition with a language tag and an optional reference. Content is trimmed and must not
 * be empty. Lang is trimmed, uppercased and checked by Language.MustBeValidLanguage, and null
 * falls back to EN-GB.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using System;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Condition : ICondition
    {
        public const string DefaultLang = "EN-GB";
        private string content;
        /// <summary>
        /// Stays null until Lang is assigned; the EN-GB default applies only when null is set
        /// explicitly.
        /// </summary>
        private string lang;

        public string Content
        {
            get
            {
                return content;
            }

            set
            {
                if (value != null) {
                    value = value.Trim();
                }

                // Whitespace-only text also ends up here, because it was trimmed to empty above.
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("The content must be specified");
                }

                content = value;
            }
        }

        public string Lang
        {
            get
            {
                return lang;
            }

            set
            {
                if (value == null)
                {
                    lang = DefaultLang;
                } else
                {
                    // Uppercasing before validation is harmless because the pattern accepts both
                    // cases; " en-gb " is stored as "EN-GB".
                    value = value.Trim().ToUpper();
                    Language.MustBeValidLanguage(value);
                    lang = value;
                }
            }
        }
        public string Reference { get; set; }

        public override string ToString()
        {
            // With reference "R1" and content "No refund", the result is "R1: No refund".
            if (!string.IsNullOrWhiteSpace(Reference))
            {
                return string.Format("{0}: {1}", Reference, Content);
            }
            return Content;
        }
    }
}
