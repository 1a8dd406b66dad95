/*
 * Translates between the CreditCardIssuer enumeration and short issuer code strings, and builds
 * display names for issuers. ToCode and ToCreditCardIssuer read the same internal code constants,
 * so editing a constant changes both directions at once. Parsing accepts more codes than ToCode
 * writes. DinersClub, Jcb and Maestro each have two accepted codes, but ToCode emits only the
 * first, so "DN" parses to DinersClub and comes back out as "DC". Neither conversion throws:
 * unmatched input ends in an empty string or in Unknown.
 */
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Converters
{
    public static class CreditCardIssuerConverter
    {
        #region Internal Attributes 

        /// <summary>
        /// ToCreditCardIssuer uses these constants as case labels and compares them
        /// case-sensitively. Each text must stay unique, because two constants with the same value
        /// would be duplicate case labels and fail to compile.
        /// </summary>
        internal const string AmericanExpressCode = "AX";
        internal const string BankCardCode = "BC";
        internal const string CarteBlancheCode = "CB";
        internal const string DinersClub1Code = "DC";
        /// <summary>
        /// Second code for DinersClub, read only when parsing; ToCode never produces it and writes
        /// DinersClub1Code instead.
        /// </summary>
        internal const string DinersClub2Code = "DN";
        internal const string DiscoverCardCode = "DS";
        internal const string EasyJetElectronCode = "EL";
        internal const string EurocardCode = "EC";
        internal const string JapaneseCreditBureau1Code = "JC";
        /// <summary>
        /// Three-letter alternate for Jcb, accepted only when parsing; ToCode writes
        /// JapaneseCreditBureau1Code.
        /// </summary>
        internal const string JapaneseCreditBureau2Code = "JCB";
        internal const string Jet2ElectronCode = "VE";
        internal const string MaestroCode = "MA";
        /// <summary>
        /// Accepted as Maestro when parsing; ToCode writes MaestroCode, so "SW" comes back out as
        /// "MA".
        /// </summary>
        internal const string MaestroSwitchCode = "SW";
        internal const string MasterCardAccessEurocardCode = "CA";
        internal const string MasterCardCode = "MC";
        internal const string MasterCardDebitCode = "DM";
        internal const string RyanairCashPassportDebitCode = "RP";
        internal const string VisaCode = "VI";
        internal const string VisaDeltaCode = "DL";
        internal const string VisaElectronCode = "EV";
        /// <summary>
        /// Paired with the AirPlus issuer in both directions, not with an issuer of a matching
        /// name.
        /// </summary>
        internal const string UniversalAirTravelCode = "TP";
        internal const string BusinessAdvantageCode = "BE";
        internal const string PremierInnCode = "PI";
        internal const string UnionPayCode = "UP";
        internal const string BankamericardCode = "BA";
		/// <summary>
		/// Read only by ToCreditCardIssuer to give SoloDebit; ToCode has no SoloDebit case, so that
		/// issuer reaches its default.
		/// </summary>
		internal const string SoloDebitCode = "SO";
		/// <summary>
		/// ToCreditCardName appends this, leading space included, to the issuer description when
		/// the card is flagged as debit.
		/// </summary>
		internal const string DebitCardSuffix = " (as Debit)";

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Maps an issuer to the code that is written out. Each named case returns one constant,
        /// and for every issuer with a case here, passing the result to ToCreditCardIssuer gives
        /// back the same issuer.
        /// </summary>
        public static string ToCode(CreditCardIssuer creditCardIssuer)
        {
            switch (creditCardIssuer)
            {
                case CreditCardIssuer.AirPlus:
                    return CreditCardIssuerConverter.UniversalAirTravelCode;
                case CreditCardIssuer.AmericanExpress:
                    return CreditCardIssuerConverter.AmericanExpressCode;
                case CreditCardIssuer.BankCard:
                    return CreditCardIssuerConverter.BankCardCode;
                case CreditCardIssuer.CarteBlanche:
                    return CreditCardIssuerConverter.CarteBlancheCode;
                case CreditCardIssuer.DinersClub:
                    return CreditCardIssuerConverter.DinersClub1Code;
                case CreditCardIssuer.Discover:
                    return CreditCardIssuerConverter.DiscoverCardCode;
                case CreditCardIssuer.EasyJetElectron:
                    return CreditCardIssuerConverter.EasyJetElectronCode;
                case CreditCardIssuer.Eurocard:
                    return CreditCardIssuerConverter.EurocardCode;
                case CreditCardIssuer.Jcb:
                    return CreditCardIssuerConverter.JapaneseCreditBureau1Code;
                case CreditCardIssuer.Jet2Electron:
                    return CreditCardIssuerConverter.Jet2ElectronCode;
                case CreditCardIssuer.Maestro:
                    return CreditCardIssuerConverter.MaestroCode;
                case CreditCardIssuer.MasterCard:
                    return CreditCardIssuerConverter.MasterCardCode;
                case CreditCardIssuer.MasterCardAccessEuroCard:
                    return CreditCardIssuerConverter.MasterCardAccessEurocardCode;
                case CreditCardIssuer.MasterCardDebit:
                    return CreditCardIssuerConverter.MasterCardDebitCode;
                case CreditCardIssuer.RyanairCashPassportDebit:
                    return CreditCardIssuerConverter.RyanairCashPassportDebitCode;
                case CreditCardIssuer.VisaCard:
                    return CreditCardIssuerConverter.VisaCode;
                case CreditCardIssuer.VisaDelta:
                    return CreditCardIssuerConverter.VisaDeltaCode;
                case CreditCardIssuer.VisaElectron:
                    return CreditCardIssuerConverter.VisaElectronCode;
                case CreditCardIssuer.BusinessAdvantage:
                    return CreditCardIssuerConverter.BusinessAdvantageCode;
                case CreditCardIssuer.PremierInn:
                    return CreditCardIssuerConverter.PremierInnCode;
                case CreditCardIssuer.UnionPay:
                    return CreditCardIssuerConverter.UnionPayCode;
                case CreditCardIssuer.Bankamericard:
                    return CreditCardIssuerConverter.BankamericardCode;
                // Unknown and any issuer without a case give an empty string, so an empty result
                // means no code. Passed back to ToCreditCardIssuer, it yields Unknown.
                case CreditCardIssuer.Unknown:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Parses an issuer code by exact, case-sensitive match against the constants above. "VI"
        /// gives VisaCard, while "vi" or " VI" reach the default and give Unknown; the method never
        /// throws.
        /// </summary>
        public static CreditCardIssuer ToCreditCardIssuer(string creditCardIssuerCode) 
        {
            // Null and empty input go to Unknown before the switch, which matches ToCode writing
            // Unknown as an empty string.
            if (string.IsNullOrEmpty(creditCardIssuerCode))
            {
                return CreditCardIssuer.Unknown;
            }
            switch (creditCardIssuerCode)
            {
                case CreditCardIssuerConverter.AmericanExpressCode:
                    return CreditCardIssuer.AmericanExpress;
                case CreditCardIssuerConverter.BankCardCode:
                    return CreditCardIssuer.BankCard;
                case CreditCardIssuerConverter.CarteBlancheCode:
                    return CreditCardIssuer.CarteBlanche;
                // Two codes share one issuer, and the issuer does not record which code it came
                // from, so re-encoding always uses DinersClub1Code.
                case CreditCardIssuerConverter.DinersClub1Code:
                case CreditCardIssuerConverter.DinersClub2Code:
                    return CreditCardIssuer.DinersClub;
                case CreditCardIssuerConverter.DiscoverCardCode:
                    return CreditCardIssuer.Discover;
                case CreditCardIssuerConverter.EasyJetElectronCode:
                    return CreditCardIssuer.EasyJetElectron;
                case CreditCardIssuerConverter.EurocardCode:
                    return CreditCardIssuer.Eurocard;
                case CreditCardIssuerConverter.JapaneseCreditBureau1Code:
                case CreditCardIssuerConverter.JapaneseCreditBureau2Code:
                    return CreditCardIssuer.Jcb;
                case CreditCardIssuerConverter.Jet2ElectronCode:
                    return CreditCardIssuer.Jet2Electron;
                case CreditCardIssuerConverter.MaestroCode:
                case CreditCardIssuerConverter.MaestroSwitchCode:
                    return CreditCardIssuer.Maestro;
                case CreditCardIssuerConverter.MasterCardAccessEurocardCode:
                    return CreditCardIssuer.MasterCardAccessEuroCard;
                case CreditCardIssuerConverter.MasterCardCode:
                    return CreditCardIssuer.MasterCard;
                case CreditCardIssuerConverter.MasterCardDebitCode:
                    return CreditCardIssuer.MasterCardDebit;
                case CreditCardIssuerConverter.RyanairCashPassportDebitCode:
                    return CreditCardIssuer.RyanairCashPassportDebit;
                case CreditCardIssuerConverter.VisaCode:
                    return CreditCardIssuer.VisaCard;
                case CreditCardIssuerConverter.VisaDeltaCode:
                    return CreditCardIssuer.VisaDelta;
                case CreditCardIssuerConverter.VisaElectronCode:
                    return CreditCardIssuer.VisaElectron;
                case CreditCardIssuerConverter.UniversalAirTravelCode:
                    return CreditCardIssuer.AirPlus;
                case CreditCardIssuerConverter.BusinessAdvantageCode:
                    return CreditCardIssuer.BusinessAdvantage;
                case CreditCardIssuerConverter.PremierInnCode:
                    return CreditCardIssuer.PremierInn;
                case CreditCardIssuerConverter.UnionPayCode:
                    return CreditCardIssuer.UnionPay;
                case CreditCardIssuerConverter.BankamericardCode:
                    return CreditCardIssuer.Bankamericard;
				case CreditCardIssuerConverter.SoloDebitCode:
					return CreditCardIssuer.SoloDebit;
				// Any unlisted code, even one of the usual two-letter length, maps to Unknown
				// instead of raising an error.
				default:
                    return CreditCardIssuer.Unknown;
            }
        }

        /// <summary>
        /// Overload that treats the card as not debit, so the name is the plain description.
        /// </summary>
        public static string ToCreditCardName(CreditCardIssuer creditCardIssuer)
        {
            return ToCreditCardName(creditCardIssuer, false);
        }

        /// <summary>
        /// Builds a display name from the issuer's ToDescription text and adds DebitCardSuffix when
        /// isDebit is true. For example, a description D with isDebit true becomes "D (as Debit)".
        /// </summary>
        public static string ToCreditCardName(CreditCardIssuer creditCardIssuer, bool isDebit)
        {
            string cardName = creditCardIssuer.ToDescription();
			if (isDebit)
			{
				cardName += DebitCardSuffix;
			}
            return cardName;
        }

        #endregion
    }
}
