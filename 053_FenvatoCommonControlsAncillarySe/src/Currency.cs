/*
 * Describes a currency by name, code and decimal digits; Description reads as code - name.
 */
using System;

namespace Fenvato.Common.Controls.AncillaryServices
{
	/// <summary>
	/// Defines the supported currencies.
	/// </summary>
	public class Currency
	{
		public string Code { get; private set; }
		public string Name { get; private set; }
		public int DecimalDigits { get; private set; }

		public string Description
		{
			get { return string.Format("{0} - {1}", Code, Name); }
		}

		public Currency(string name, string code, int decimalDigits)
		{
			// A code that is null, empty or not exactly three characters long throws. The length
			// is checked before the code is trimmed and upper-cased.
			if (!(!string.IsNullOrEmpty(code) && code.Length >= 3) || code.Length > 3)
				throw new ArgumentOutOfRangeException("code", "Code must be three characters");

			Name = name;
			Code = code.Trim().ToUpper();
			DecimalDigits = decimalDigits;
		}
	}
}
