/*
 * Warning message whose Context names where it came from: "RCH" alone, "RCH." followed by a
 * two-character supplier code, or a bare two-character code. Context is normalised when it is set,
 * and the supplier-related properties are all derived from that stored text.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using System;
    using System.Text.RegularExpressions;
    using Interfaces.Common;

    public class WarningMessage : SystemMessage, IWarningMessage
    {
        private string context;

        /// <summary>
        /// RCH.XX where
        /// RCH replesent a supplier that is in a direct connection
        /// XX supplier that sent the warning   
        /// </summary>
        private static Regex contextValidator = new Regex(@"^(?:(?:RCH(?:\.[0-9,A-Z]{2})?)|(?:[0-9,A-Z]{2}))$");

        /// <summary>
        /// Captures the two-character supplier code, with or without the "RCH." prefix.
        /// </summary>
        private static Regex supplierSpecificContext = new Regex(@"^(?:RCH\.)?([0-9,A-Z]{2})$");

        public WarningMessage()
        {
            // Starts empty, so a new instance is neither supplier-specific nor raised by RCH.
            this.context = string.Empty;
        }

        public string Context
        {
            get
            {
                return this.context;
            }

            set
            {
                // Null, empty or whitespace input clears the context instead of throwing.
                if (string.IsNullOrWhiteSpace(value))
                {
                    this.context = string.Empty;
                    return;
                }

                // Input " rch.ab " is stored as "RCH.AB"; anything the validator rejects throws
                // ArgumentException and leaves the previous value.
                var valueUpper = value.Trim().ToUpper();
                if (!contextValidator.IsMatch(valueUpper))
                {
                    throw new ArgumentException(string.Format("{0} is not a valid context for a warning message", value));
                }

                this.context = valueUpper;
            }
        }

        public bool IsSupplierSpecific
        {
            get
            {
                // "RCH.AB" and "AB" count as supplier-specific; "RCH" and the empty context do
                // not.
                return (!"RCH".Equals(this.Context) && supplierSpecificContext.IsMatch(this.Context));
            }
        }

        public Supplier Supplier
        {
            get
            {
                if (!this.IsSupplierSpecific)
                {
                    return null;
                }

                var match = supplierSpecificContext.Match(this.Context);
                if (match == null)
                {
                    return null;
                }

                // A context of "RCH.AB" yields a new Supplier with code "AB" and an empty short
                // name, built afresh on each read.
                return new Supplier(match.Groups[1].Value, string.Empty);
            }
        }

        public bool WasRaisedByThirdParty
        {
            get
            {
                // "AB" gives true and "RCH.AB" gives false; an empty context also gives true.
                return !this.Context.StartsWith("RCH");
            }
        }
    }
}
