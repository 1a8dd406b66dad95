/*
 * Holds one currency's code, number of decimal digits, description, name and a flag for hiding the
 * code; the parameterless constructor leaves each property at its default for setting one by one.
 */
namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A currency of the host's currency table.
    /// </summary>
    public class CurrencyInfo
    {
        public CurrencyInfo()
        {
        }

        public CurrencyInfo(string code, int decimalDigits, string description, bool isCodeHidden, string name)
        {
            Code = code;
            DecimalDigits = decimalDigits;
            Description = description;
            IsCodeHidden = isCodeHidden;
            Name = name;
        }

        public string Code { get; set; }
        public int DecimalDigits { get; set; }
        public string Description { get; set; }
        public bool IsCodeHidden { get; set; }
        public string Name { get; set; }
    }
}
