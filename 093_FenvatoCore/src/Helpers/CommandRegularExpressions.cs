using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Fenvato.Core.Helpers
{
    /// <summary>
    /// A collection of command regular expressions
    /// </summary>
    public static class CommandRegularExpressions
    {
        /// <summary>
        /// Named group identifiers shared between the patterns below and the code that reads Groups
        /// by name; renaming one breaks the lookups.
        /// </summary>
        public const string SegmentNumberGroup = "segment";
        public const string SegmentNumberPlusGroup = "segmentPlus";
        public const string MainSearchGroup = "main";
        public const string ReferencePoint = "referencePoint";
        public const string CurrencyGroup = "currency";
        public const string SlashGroup = "slash";
        public const string CreditCardTypeGroup = "creditCardType";
        public const string CreditCardNumberGroup = "creditCardNumber";
        public const string CreditCardExpirationGroup = "creditCardExpiration";
        
        /// <summary>
        /// Replacement text used by TerminalEntryHelper.UpdatePostalCode; it adds the dash that
        /// InvalidUsaPostalCodeRegex finds missing.
        /// </summary>
        public const string ValidUsaPostalCodePrefix = "/PC-US-";
        /// <summary>
        /// Embedded in CommandSp01Inside as an optional trailing group; the DPST or PAY part is
        /// optional, so "/G-CC" also matches.
        /// </summary>
        public const string PnrPaymentPattern = "/G-(DPST|PAY)?CC";

        /// <summary>
        /// Regular expression for supported HOA commands.
        /// </summary>
        /// <remarks>
        /// /*HOAD/R-NYC123@*(PD1)/*(PMR)
        ///      ![Pn]
        ///  ======  ^
        /// /*HOAD/E[FROM EXISTING RECORD(E)] OR /2+  [FROM PAST RECORD(/#+)
        ///        ===========================
        /// HOAD/R-NYC123@*(PD1)/ *(PMR)
        ///  ============================
        /// </remarks>
        public static readonly Regex SupportedHoaSearchCommand = new Regex($@"^(?<{SegmentNumberPlusGroup}>\/(?<{SegmentNumberGroup}>\d+)\+)?(?<{MainSearchGroup}>HOA.*)$",
            RegexOptions.Compiled);

        /// <summary>
        /// Both patterns are anchored at both ends, so only an exact "HOA*R" or "HOA*R/" followed
        /// by two to four capital letters matches.
        /// </summary>
        public static readonly IEnumerable<Regex> NotSupportedHoaCommands = new List<Regex>
        {
            new Regex($@"^HOA\*R$", RegexOptions.Compiled),
            new Regex($@"^HOA\*R/[A-Z]{{2,4}}$", RegexOptions.Compiled)
        };

        /// <summary>
        /// Stops at the next slash, at "@" or at "¤", so for "/R-NYC123@*" only "/R-NYC123" is
        /// captured.
        /// </summary>
        public static readonly Regex HoaExplicitReferencePoint = new Regex($@"(?<{ReferencePoint}>/R-[^/@¤]+)", RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching command property id.
        /// </summary>
        /// <remarks>
        /// HOAJAN07-2000D2 /EFHW /EXAM /4545 /54321 /6475
        ///                   ====  ===== ===== =====
        /// HOAJAN07-2000D2 //EFHW //EXAM //4545 //54321 //6475
        ///                   ==    ==    ==    ==     ===
        /// </remarks>
        public static readonly Regex HoaCommandPropertyId = new Regex($@"(?<{SlashGroup}>/{{1,2}})([A-Z0-9]{{4,5}})",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching HOA command AAA rating.
        /// </summary>
        /// <remarks>
        /// HOA/NYC/AAA1
        ///        =====
        /// </remarks>
        public static readonly Regex HoaCommandAaaRating = new Regex("/AAA(([1-5])(((-)([1-5])))?)",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching HOA command NTM rating.
        /// </summary>
        /// <remarks>
        /// HOA/BNA/NTM1
        ///        =====
        /// </remarks>
        public static readonly Regex HoaCommandNtmRating = new Regex("/NTM(([1-5])(((-)([1-5])))?)",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching HOA command currency code.
        /// </summary>
        /// <remarks>
        /// HOA/MCO/$USD
        ///       ====
        /// HOA/MCO*R/USD
        ///          ===
        /// HOA/PAR$G-PAY
        ///       ===
        /// </remarks>
        public static readonly Regex HoaCommandCurrency = new Regex($@"((/(V|\$))|(\*R/))(?<{CurrencyGroup}>[a-zA-Z]{{2,4}})",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for number of nights combined with the word Night.
        /// </summary>
        /// <remarks>
        /// HOAJUL07-2NT
        ///        ^^^^
        /// HOAJUL07-22NT
        ///        ^^^^^
        /// </remarks>
        public static readonly Regex NightsNumber = new Regex(@"-([0-9]{1,2})NT",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for PNR Entry Credit Card
        /// </summary>
        /// <example>
        /// VA 4111111111111111EXP 0305
        /// VA-4111111111111111/0305
        /// </example>
        public static readonly Regex PnrCreditCard = new Regex($@"(?<{CreditCardTypeGroup}>([A-Z]{{2}}))[-\s\/]*(?<{CreditCardNumberGroup}>([0-9]+))(EXP|\/)(?<{CreditCardExpirationGroup}>([0-9]{{4}}))$",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for PNR Entry Corporate Discount
        /// </summary>
        /// <example>
        /// TESTNAME-AMA123 01/18-CD-ABCDEF
        /// TESTNAME-AMA123 01/18-CD-1234
        /// TESTNAME-AMA123 01/18 CD-ABCDEF
        /// TESTNAME-AMA123 01/18 CD-1234
        /// TESTNAME-AMA123 /18-CD-ABCDEF
        /// TESTNAME-AMA123 /18-CD-1234
        /// TESTNAME-AMA123 /18 CD-ABCDEF
        /// TESTNAME-AMA123 /18 CD-1234
        /// </example>
        public static readonly Regex PnrCorporateDiscount = new Regex("([0-9A-Z]+)[\\s\\/-]CD-([A-Z0-9]+)$",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for PNR Entry Frequent Guest (AM)
        /// </summary>
        public static readonly Regex PnrFrequentGuestNumber = new Regex("([0-9A-Z]+)[\\s-\\/]FG-([A-Z0-9]+)([\\s-\\/])?",
            RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching invalid USA postal code format
        /// </summary>
        /// <remarks>
        /// HOA512NVB/NY/PC-US10005 
        ///              ==
        /// </remarks>
        public static readonly Regex InvalidUsaPostalCodeRegex =
            new Regex("/PC-US(?=[^-][A-Z0-9-]*)", RegexOptions.Compiled);

        /// <summary>
        /// Regular expression for matching HOA Commands
        /// </summary>
        public static readonly Regex CommandHoa = new Regex(@"^(\/\d+\+)?HOA(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1})?(-(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))(|(([0-9]{1,2})NT)))?([A-Z\\s]*)?((/{1,2})?([A-Z0-9]{4,5}))?(.*)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Regular expression for matching HOC Commands
        /// </summary>
        public static readonly Regex CommandHocSearch = new Regex(@"^HOC(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}(-((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))|(([0-9]{1,2})NT))){0,1}([A-Z\\s]*){0,1}((//){0,1}([A-Z0-9]{1,5})){0,1}(.*)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Regular expression for matching HOU Commands
        /// </summary>
        public static readonly Regex CommandHou = new Regex(@"^HOU(([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC){1}){0,1}(-((([0-9]{1,2})(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))|(([0-9]{1,2})NT))){0,1}([A-Z\\s]*){0,1}((//){0,1}([A-Z0-9]{4,5})){0,1}(.*)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Compiled without IgnoreCase, so a lower-case "inside" does not match.
        /// </summary>
        public static readonly Regex Command01InsideStart = new Regex(@"^(\d{2})INSIDE",
            RegexOptions.Compiled);

        public static readonly Regex Command01Inside = new Regex(@"^(\d{2})INSIDE(\d+)?",
            RegexOptions.Compiled);

        /// <summary>
        /// Anchored at both ends; for example "HOA*R/USD" matches and "HOA*R/USD/X" does not.
        /// </summary>
        public static readonly Regex CommandHoaChangeCurrency = new Regex(@"^HOA\*R\/[A-Z]+$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHoaPageDown = new Regex(@"^HOA\*PD$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Unlike page down and page up this one has no end anchor, so trailing text after "HOA*PH"
        /// still matches.
        /// </summary>
        public static readonly Regex CommandHoaPageHome = new Regex(@"^HOA\*PH",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHoaPageUp = new Regex(@"^HOA\*PU$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHoaReset = new Regex(@"^HOA\*R$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Takes one to three digits, so "HOC 12" matches and "HOC1234" does not; HOD at the next
        /// pattern allows any number of digits.
        /// </summary>
        public static readonly Regex CommandHoc = new Regex(@"^HOC(\s*)(\d{1,3})$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHocChangeCurrency = new Regex(@"^HOC\*R\/[A-Z]+$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHod = new Regex(@"^HOD(\s*)(\d+)$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// Takes either one to three digits or exactly four letters after the slash.
        /// </summary>
        public static readonly Regex CommandHodDetails = new Regex(@"^HOD/(\d{1,3}|[A-Z]{4})$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandHov = new Regex(@"^HOV",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandStarFOP = new Regex(@"^\*FOP$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandStarI = new Regex(@"^\*I$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandStarMP = new Regex(@"^\*MP$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandStarP = new Regex(@"^\*P$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// [A-z] is an ASCII range that also includes the characters [ \ ] ^ _ and the backtick,
        /// not only letters.
        /// </summary>
        public static readonly Regex CommandStarPR = new Regex(@"^\*PR[A-z]?(/[A-z])*$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandStarT = new Regex(@"^\*T$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandSp01InsideStart = new Regex(@"^SP(\d{2})INSIDE",
            RegexOptions.Compiled);

        /// <summary>
        /// Two-digit room group, then an optional line number and an optional payment suffix; for
        /// example "SP01INSIDE2/G-PAYCC".
        /// </summary>
        public static readonly Regex CommandSp01Inside = new Regex($@"^SP(?<rooms>\d{{2}})INSIDE(?<line>\d+)?(?<pnrPayment>{PnrPaymentPattern})?$",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// The agency part needs a trailing slash; without one the text before the dash is captured
        /// as businessTitle.
        /// </summary>
        public static readonly Regex CommandSStar = new Regex(@"^S\*((?<agencyPcc>[\w\d]+)\/)?(?<businessTitle>[\w\s]+)?-?(?<personalTitle>[\w\s]+)?$",
            RegexOptions.IgnoreCase);

        public static readonly Regex CommandCStar = new Regex(@"^C\*((?<agencyPcc>[\w\d]+)\/)?(?<businessTitle>[\w\s]+)?-?(?<personalTitle>[\w\s]+)?$",
            RegexOptions.IgnoreCase);
    }
}
