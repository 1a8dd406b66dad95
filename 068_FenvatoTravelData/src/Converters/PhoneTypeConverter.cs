/*
 * Translates between PhoneType values and the short phone type codes each Gds host uses, in both
 * directions. ToCode and ToPhoneType choose a private table by host: Apollo and Elsavan each have
 * their own pair, while Worldspan and Garrino share the Pars pair built on the Garrino constants.
 * The same letter can mean different types on different hosts. For example, "H" reads as Hotel on
 * Apollo but as Residence on Garrino, and "A" reads as Agency on Apollo but as Hotel on Garrino.
 * The class holds no state; the constants are internal and visible to the rest of the assembly.
 */
using System;
using Fenvato.TravelData.Domain;
using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Converters
{
    public static class PhoneTypeConverter
    {
        /// <summary>
        /// Several constants share a letter ("R", "H", "A", "B", "W" and others), so a reader
        /// switch can list only one constant per letter, because C# rejects two case labels with
        /// the same value. Which type a letter means therefore depends on the host table chosen,
        /// not on the constant's name.
        /// </summary>
        internal const string ResidenceCodeApollo = "R";
        internal const string SecondaryResidenceCodeElsavan = "R";
        internal const string UniversalResidenceCode = "R";
        internal const string ResidenceCodeElsavan = "H";
        internal const string BusinessCodeApollo = "B";
        internal const string SecondaryBusinessCodeApollo = "W";
        internal const string BusinessCodeElsavan = "B";
        internal const string SecondaryBusinessCodeElsavan = "W";
        internal const string AgencyCodeApollo = "AS";
        internal const string ShortenedAgencyCode1Vand1G = "A";
        internal const string SecondaryAgencyCodeApollo = "A";
        internal const string AgencyCodeElsavan = "T";
        internal const string HotelCodeApollo = "H";
        internal const string UniversalHotelCode = "H";
        internal const string HotelCodeElsavan = "A";
        internal const string MobileCodeApollo = "M";
        internal const string CellCodeApollo = "C";
        internal const string MobileCodeElsavan = "M";
        internal const string SecondaryMobileCodeElsavan = "C";
        internal const string FaxCodeApollo = "F";
        internal const string FaxCodeElsavan = "F";
        internal const string EmailCodeApollo = "E";
        internal const string EmailCodeElsavan = "E";
        internal const string NoContactCodeApollo = "N";
        internal const string NoContactCodeElsavan = "N";
        internal const string OtherCodeApollo = "O";
        internal const string OtherCodeElsavan = "O";

        /// <summary>
        /// Worldspan and Garrino both use this set through the Pars mappers. It is the only set
        /// with a CorporateAccount code, and it has no Email or NoContact code.
        /// </summary>
        internal const string TravelAgencyCodeGarrino = "T";
        internal const string AddressHotelCodeGarrino = "A";
        internal const string BusinessWorkCodeGarrino = "B";
        internal const string MobileCodeGarrino = "M";
        internal const string CorporateAccountCodeGarrino = "C";
        internal const string FaxMachineCodeGarrino = "F";
        internal const string HomeCodeGarrino = "H";
        internal const string PhoneTypeUnknownCodeGarrino = "P";

        /// <summary>
        /// Worldspan and Garrino share the Garrino code set; any other host throws
        /// NotSupportedException rather than returning empty.
        /// </summary>
        public static string ToCode(PhoneType phoneType, Gds hostType)
        {
            switch (hostType)
            {
                case Gds.Apollo:
                    return ToCodeApollo(phoneType);
                case Gds.Elsavan:
                    return ToCodeElsavan(phoneType);
                case Gds.Worldspan:
                case Gds.Garrino:
                    return ToCodePars(phoneType);
                default:
                    // The exception comes from GetNotSupportedException, so ToCode and ToPhoneType
                    // report an unsupported host with the same message.
                    throw GetNotSupportedException(hostType);
            }
        }

        /// <summary>
        /// The length guard runs before the host switch, so a null, empty or multi-character code
        /// returns null even for a host that would otherwise throw. Matching below is ordinal and
        /// case-sensitive: "r" is not Residence, and on Apollo or Elsavan it becomes Other.
        /// </summary>
        public static PhoneType? ToPhoneType(string phoneTypeCode, Gds hostType)
        {
            if (string.IsNullOrEmpty(phoneTypeCode) || phoneTypeCode.Length > 1)
            {
                return null;
            }

            switch (hostType)
            {
                case Gds.Apollo:
                    return ToPhoneTypeApollo(phoneTypeCode);
                case Gds.Elsavan:
                    return ToPhoneTypeElsavan(phoneTypeCode);
                case Gds.Worldspan:
                case Gds.Garrino:
                    return ToPhoneTypePars(phoneTypeCode);
                default:
                    throw GetNotSupportedException(hostType);
            }
        }

        /// <summary>
        /// Elsavan gets "A" for Agency and "H" for Hotel here, not the Elsavan-named constants "T"
        /// and "A"; types with no mapping, such as CorporateAccount, give an empty string.
        /// </summary>
        private static string ToCodeElsavan(PhoneType phoneType)
        {
            // Each code written here reads back to the same PhoneType through ToPhoneTypeElsavan;
            // "O" reads back as Other only because that reader's default is Other.
            switch (phoneType)
            {
                case PhoneType.Agency:
                    return ShortenedAgencyCode1Vand1G;
                case PhoneType.Business:
                    return BusinessCodeElsavan;
                case PhoneType.Email:
                    return EmailCodeElsavan;
                case PhoneType.Fax:
                    return FaxCodeElsavan;
                case PhoneType.Hotel:
                    return UniversalHotelCode;
                case PhoneType.Mobile:
                    return MobileCodeElsavan;
                case PhoneType.NoContact:
                    return NoContactCodeElsavan;
                case PhoneType.Residence:
                    return UniversalResidenceCode;
                case PhoneType.Other:
                    return OtherCodeElsavan;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Mobile is written as "C", the one Mobile letter ToPhoneTypeApollo accepts, and Agency as
        /// "A". Each code here reads back to its own type on Apollo, with "O" reaching Other
        /// through the reader's default; CorporateAccount and any unlisted type give an empty
        /// string.
        /// </summary>
        private static string ToCodeApollo(PhoneType phoneType)
        {
            switch (phoneType)
            {
                case PhoneType.Agency:
                    return SecondaryAgencyCodeApollo;
                case PhoneType.Business:
                    return BusinessCodeApollo;
                case PhoneType.Email:
                    return EmailCodeApollo;
                case PhoneType.Fax:
                    return FaxCodeApollo;
                case PhoneType.Hotel:
                    return HotelCodeApollo;
                case PhoneType.Mobile:
                    return CellCodeApollo;
                case PhoneType.NoContact:
                    return NoContactCodeApollo;
                case PhoneType.Residence:
                    return ResidenceCodeApollo;
                case PhoneType.Other:
                    return OtherCodeApollo;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Shared by Worldspan and Garrino. Email and NoContact give an empty string here, which
        /// ToPhoneType turns back into null; Other is written as "P", not "O". Example: Residence
        /// gives "H", which the Apollo reader would take as Hotel.
        /// </summary>
        private static string ToCodePars(PhoneType phoneType)
        {
            switch (phoneType)
            {
                case PhoneType.Agency:
                    return TravelAgencyCodeGarrino;
                case PhoneType.Business:
                    return BusinessWorkCodeGarrino;
                case PhoneType.Fax:
                    return FaxMachineCodeGarrino;
                case PhoneType.Hotel:
                    return AddressHotelCodeGarrino;
                case PhoneType.Mobile:
                    return MobileCodeGarrino;
                case PhoneType.Residence:
                    return HomeCodeGarrino;
                case PhoneType.Other:
                    return PhoneTypeUnknownCodeGarrino;
                case PhoneType.CorporateAccount:
                    return CorporateAccountCodeGarrino;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Accepts both Business letters, "B" and "W", and both Mobile letters, "C" and "M". Any
        /// other single character, including "T" and "O", becomes Other rather than null.
        /// </summary>
        private static PhoneType? ToPhoneTypeElsavan(string phoneTypeCode)
        {
            // Repeats ToPhoneType's guard so the method stands on its own; when reached through
            // ToPhoneType, this branch never returns.
            if (string.IsNullOrEmpty(phoneTypeCode) || phoneTypeCode.Length > 1)
            {
                return null;
            }

            switch (phoneTypeCode)
            {
                case ShortenedAgencyCode1Vand1G:
                    return PhoneType.Agency;
                case BusinessCodeElsavan:
                case SecondaryBusinessCodeApollo:
                    return PhoneType.Business;
                case EmailCodeElsavan:
                    return PhoneType.Email;
                case UniversalHotelCode:
                    return PhoneType.Hotel;
                case CellCodeApollo:
                case MobileCodeElsavan:
                    return PhoneType.Mobile;
                case NoContactCodeElsavan:
                    return PhoneType.NoContact;
                case UniversalResidenceCode:
                    return PhoneType.Residence;
                case FaxCodeElsavan:
                    return PhoneType.Fax;
                default:
                    return PhoneType.Other;
            }
        }

        /// <summary>
        /// Business is read from "B" or "W", Mobile only from "C" (so "M" becomes Other), and
        /// Agency from "A". Any other letter, such as "O" or "T", gives Other.
        /// </summary>
        private static PhoneType? ToPhoneTypeApollo(string phoneTypeCode)
        {
            if (string.IsNullOrEmpty(phoneTypeCode) || phoneTypeCode.Length > 1)
            {
                return null;
            }

            switch (phoneTypeCode)
            {
                case AgencyCodeApollo:
                case ShortenedAgencyCode1Vand1G:
                    return PhoneType.Agency;
                case BusinessCodeApollo:
                case SecondaryBusinessCodeApollo:
                    return PhoneType.Business;
                case EmailCodeApollo:
                    return PhoneType.Email;
                case FaxCodeApollo:
                    return PhoneType.Fax;
                case HotelCodeApollo:
                    return PhoneType.Hotel;
                case CellCodeApollo:
                    return PhoneType.Mobile;
                case NoContactCodeApollo:
                    return PhoneType.NoContact;
                case ResidenceCodeApollo:
                    return PhoneType.Residence;
                default:
                    return PhoneType.Other;
            }
        }

        /// <summary>
        /// Unlike the Apollo and Elsavan readers, an unknown letter gives null here, not Other.
        /// </summary>
        private static PhoneType? ToPhoneTypePars(string phoneTypeCode)
        {
            if (string.IsNullOrEmpty(phoneTypeCode) || phoneTypeCode.Length > 1)
            {
                return null;
            }

            switch (phoneTypeCode)
            {
                case TravelAgencyCodeGarrino:
                    return PhoneType.Agency;
                case BusinessWorkCodeGarrino:
                    return PhoneType.Business;
                case FaxMachineCodeGarrino:
                    return PhoneType.Fax;
                case AddressHotelCodeGarrino:
                    return PhoneType.Hotel;
                case MobileCodeGarrino:
                    return PhoneType.Mobile;
                case HomeCodeGarrino:
                    return PhoneType.Residence;
                case PhoneTypeUnknownCodeGarrino:
                    return PhoneType.Other;
                case CorporateAccountCodeGarrino:
                    return PhoneType.CorporateAccount;
                default:
                    // Email and NoContact have no letter in this set, so "E", "N" and "O" all end
                    // here as null.
                    return null;
            }
        }

        /// <summary>
        /// The exception is returned rather than thrown, so each caller writes throw itself and the
        /// compiler sees that no switch path is left without a result. The message names the Gds
        /// value through ToString and inserts the literal text PhoneType.
        /// </summary>
        private static NotSupportedException GetNotSupportedException(Gds hostType)
        {
            return new NotSupportedException($"The specified GDS '{hostType.ToString()}' is not supported for {"PhoneType"} conversion at this time.");
        }
    }
}
