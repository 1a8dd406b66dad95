using System;

namespace Fenvato.TravelData
{
	/// <summary>
	/// System recognized credit card issuer
	/// </summary>
	public sealed class CreditCardVendor
	{
		/// <summary>
		/// Constructors.
		/// </summary>
		/// <param name="code">Credit Card code.</param>
		public CreditCardVendor(string code)
		{
			// Lengths 2 and 3 are accepted, despite the message. The check runs before Trim, so
			// surrounding spaces count toward the length.
			if (string.IsNullOrEmpty(code) || code.Length < 2 || code.Length > 3)
			{
				throw new ArgumentException("Code must be two characters", "code");
			}
			this.Code = code.Trim();
		}

		/// <summary>
		/// Two to Three letter code identifying the vendor.
		/// </summary>
		public string Code
		{
            get;
            internal set;
		}

        /// <summary>
        /// Issuer of the vendor.
        /// </summary>
        public CreditCardIssuer Issuer
        {
            get;
            internal set;
        }

		/// <summary>
		/// Friendly string representation of the class.
		/// </summary>
		public override string ToString()
		{
			return this.Code;
		}
	}
}
