using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using System;
using System.Text.RegularExpressions;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class ErrorMessage : SystemMessage, IErrorMessage
    {
        private string context;
        public ErrorMessage()
        {
            this.context = String.Empty;
        }

        /// <summary>
        /// Possible values:
        /// - RCH
        /// - RCH.Supplier, where Supplier is a Supplier Code,
        /// - Supplier, where Supplier is a Supplier Code
        /// </summary>
        /// <value>The context.</value>
        /// <exception cref="ArgumentException"></exception>
        public string Context
        {
            get
            {
                return context;
            }

            // Input is trimmed and upper-cased before matching, so " rch.ab " is stored as
            // "RCH.AB"; an invalid context throws ArgumentException and keeps the old value.
            set
            {
                if (String.IsNullOrWhiteSpace(value))
                { // For historical reasons, an null or empty context is valid
                    this.context = String.Empty;
                    return;
                }

                string temp = value.Trim().ToUpper();
                if (!contextValidator.IsMatch(temp))
                {
                    throw new ArgumentException(string.Format("{0} is not a valid context for a error message", value));
                }
                this.context = temp;
            }
        }

        /// <summary>
        /// Is the context specific to a supplier.
        /// </summary>
        /// <value><c>true</c> if this instance is supplier specific; otherwise, <c>false</c>.</value>
        public bool IsSupplierSpecific
        {
            // True for "RCH.AB" and "AB"; false for "RCH" and for an empty context.
            get
            {
                return "RCH" != this.Context && supplierSpecificContext.IsMatch(this.Context);
            }
        }

        /// <summary>
        /// IF IsSupplierSpecific, should contain the supplier. Should be null in other cases.
        /// </summary>
        /// <value>The supplier.</value>
        public Supplier Supplier
        {
            get
            {
                if (!IsSupplierSpecific)
                {
                    return null;
                }

                // Group 1 holds the two-character supplier code; the short name is left empty.
                var match = supplierSpecificContext.Match(this.Context);
                if (match == null)
                {
                    return null;
                }

                return new Common.Supplier(match.Groups[1].Value, String.Empty);
            }
        }

        /// <summary>
        /// Are the codes specific to a third-party supplier ?
        /// </summary>
        /// <value><c>true</c> if codes are vendors codes; otherwise, <c>false</c>.</value>
        public bool WasRaisedByThirdParty
        {
            // An empty context also counts as third party, since it does not start with "RCH".
            get
            {
                return !this.Context.StartsWith("RCH");
            }
        }

        /// <summary>
        /// First, numerical part of this instance Code.
        /// </summary>
        /// <value>The numerical first part of the code.</value>
        public int NumberOfCode
        {
            // Parses the part before the first dot: "12.3" gives 12. A non-integer part throws
            // FormatException.
            get
            {
                return int.Parse(Code.Split('.')[0]);
            }
        }

        // "RCH" is additionnaly, for legacy and historical reason, tolerated,
        // although proper Rail Ticketing specifications would specify it to
        // be "RCH.*", where * is any two alphanumerical character
        static Regex contextValidator = new Regex(@"^(?:(?:RCH(?:\.[0-9,A-Z]{2})?)|(?:[0-9,A-Z]{2}))$");
        /// <summary>
        /// Captures the supplier code with or without the "RCH." prefix.
        /// </summary>
        static Regex supplierSpecificContext = new Regex(@"^(?:RCH\.)?([0-9,A-Z]{2})$");
    }
}
