/*
 * Names PNR sections and, for some of them, their subsections, and exposes each group as a
 * read-only list. Each list wraps a new List in a ReadOnlyCollection, so callers can enumerate and
 * index it, but Add or Remove through the IList interface throws NotSupportedException.
 * IsPhoneSection tells whether a section text is one of the nine PHONE entries.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// "PNR Sections" are specific content layout areas of the PNR, also known as S-Frames:
    /// sections are max three, and separeted each other by hyphens.
    /// Cryptic commands usually operate within PNR sections.
    /// </summary>
    public static class PnrSectionsConstants
    {
        public const string SECTION_Address = "ADDRESS";
        public const string SECTION_DeliveryAddress = "DELIVERY ADDRESS";
        public const string SECTION_Phone_AccommodationOrHotel = "PHONE - ACCOMMODATION/HOTEL";
        public const string SECTION_Phone_Agency = "PHONE - AGENCY";
        public const string SECTION_Phone_Email = "PHONE - EMAIL";
        public const string SECTION_Phone_Fax = "PHONE - FAX";
        public const string SECTION_Phone_Home = "PHONE - HOME";
        public const string SECTION_Phone_Mobile = "PHONE - MOBILE";
        public const string SECTION_Phone_NoContact = "PHONE - NO CONTACT";
        public const string SECTION_Phone_Other = "PHONE - OTHER";
        public const string SECTION_Phone_Work = "PHONE - WORK";
        public const string SECTION_Email = "EMAIL";
        public const string SECTION_Passenger = "PASSENGER";

        /// <summary>
        /// Holds all thirteen sections in declaration order; a new section constant must also be
        /// added here to appear in the list.
        /// </summary>
        public static readonly IList<string> AllSections = new ReadOnlyCollection<string>(new List<string>()
        {
            SECTION_Address,
            SECTION_DeliveryAddress,
            SECTION_Phone_AccommodationOrHotel,
            SECTION_Phone_Agency,
            SECTION_Phone_Email,
            SECTION_Phone_Fax,
            SECTION_Phone_Home,
            SECTION_Phone_Mobile,
            SECTION_Phone_NoContact,
            SECTION_Phone_Other,
            SECTION_Phone_Work,
            SECTION_Email,
            SECTION_Passenger
        });

        /// <summary>
        /// Matching uses string.Equals, which is ordinal and case-sensitive, so "phone - fax"
        /// returns false, and a null argument throws because Equals is called on it. Sections are
        /// matched whole, not by the PHONE prefix, so a new phone section must be added to this
        /// chain too.
        /// </summary>
        public static bool IsPhoneSection(string sectionText)
        {
            return sectionText.Equals(SECTION_Phone_AccommodationOrHotel)
                || sectionText.Equals(SECTION_Phone_Agency)
                || sectionText.Equals(SECTION_Phone_Email)
                || sectionText.Equals(SECTION_Phone_Fax)
                || sectionText.Equals(SECTION_Phone_Home)
                || sectionText.Equals(SECTION_Phone_Mobile)
                || sectionText.Equals(SECTION_Phone_NoContact)
                || sectionText.Equals(SECTION_Phone_Other)
                || sectionText.Equals(SECTION_Phone_Work);
        }
        /// <summary>
        /// Also known as 'PNR subsections', specifies a data entry
        /// within a PNR section. Cryptic commands usually operate within PNR sections.
        /// </summary>

        //ADDRESS section subsections
        public const string SubsectionADDRESS_Name = "NAME";
        public const string SubsectionADDRESS_Street = "STREET";
        public const string SubsectionADDRESS_CityAndState = "CITY & STATE/PROVINCE";
        public const string SubsectionADDRESS_CountryCode = "COUNTRY CODE";
        public const string SubsectionADDRESS_PostalCode = "POSTAL CODE";
        /// <summary>
        /// Five address subsections in entry order, from name to postal code.
        /// </summary>
        public static readonly IList<string> AllSubsectionsADDRESS = new ReadOnlyCollection<string>(new List<string>()
        {
            SubsectionADDRESS_Name,
            SubsectionADDRESS_Street,
            SubsectionADDRESS_CityAndState,
            SubsectionADDRESS_CountryCode,
            SubsectionADDRESS_PostalCode
        });

        //PHONE Generic section subsections
        public const string SubsectionPHONE_CityCode = "CITY CODE";
        public const string SubsectionPHONE_Number = "NUMBER";
        /// <summary>
        /// One list covers the PHONE group as a whole, with city code before number.
        /// </summary>
        public static readonly IList<string> AllSubsectionsPHONE = new ReadOnlyCollection<string>(new List<string>()
        {
            SubsectionPHONE_CityCode,
            SubsectionPHONE_Number
        });

        //Email section subsections
        public const string SubsectionEMAIL_To = "TO";
        public const string SubsectionEMAIL_From = "FROM";
        /// <summary>
        /// Email subsections, with TO listed before FROM.
        /// </summary>
        public static readonly IList<string> AllSubsectionsEMAIL = new ReadOnlyCollection<string>(new List<string>()
        {
            SubsectionEMAIL_To,
            SubsectionEMAIL_From
        });

        //Passenger section subsections
        public const string SubsectionPASSENGER_NameRemark = "NAME REMARK";
        /// <summary>
        /// Passenger has a single subsection, still exposed as a list like the other groups.
        /// </summary>
        public static readonly IList<string> AllSubsectionsPASSENGER = new ReadOnlyCollection<string>(new List<string>()
        {
            SubsectionPASSENGER_NameRemark
        });

    }
}
