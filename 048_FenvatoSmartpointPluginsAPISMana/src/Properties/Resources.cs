/*
 * Gives typed static access to the APISManager Resources strings: document type choices, messages,
 * and field labels used in validation text. Lookups go through one lazily created ResourceManager
 * and the Culture set on this class.
 */
namespace Fenvato.Smartpoint.Plugins.APISManager.Properties
{
    /// <summary>
    /// The strings of Resources.resx, looked up by name.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Null until ResourceManager is first read; after that the same manager serves every
        /// property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the embedded resource name. A mismatch makes every
                // property throw MissingManifestResourceException instead of returning text.
                return resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.APISManager.Properties.Resources", typeof(Resources).Assembly));
            }
        }

        /// <summary>
        /// Has its own storage, separate from NonLocalizableResources.Culture, so the two classes
        /// can resolve different cultures. While it is null, GetString uses the current UI culture.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// The COMBO_DOCTYPE_ keys give one text for each document type choice. The letters in each
        /// key name are part of the key and must match the resource entry exactly.
        /// </summary>
        public static string COMBO_DOCTYPE_P_PASSENGER_PASSPORT
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_P_PASSENGER_PASSPORT", Culture); }
        }

        public static string COMBO_DOCTYPE_A_IDENTITY_CARD
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_A_IDENTITY_CARD", Culture); }
        }

        public static string COMBO_DOCTYPE_C_IDENTITY_CARD
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_C_IDENTITY_CARD", Culture); }
        }

        public static string COMBO_DOCTYPE_I_IDENTITY_CARD
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_I_IDENTITY_CARD", Culture); }
        }

        public static string COMBO_DOCTYPE_IP_PASSPORT_CARD
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_IP_PASSPORT_CARD", Culture); }
        }

        public static string COMBO_DOCTYPE_AC_CREW_MEMBER_CERTIFICATE
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_AC_CREW_MEMBER_CERTIFICATE", Culture); }
        }

        public static string COMBO_DOCTYPE_F_NON_STD_APPROVED_DOC
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_F_NON_STD_APPROVED_DOC", Culture); }
        }

        /// <summary>
        /// Not the same key as NonLocalizableResources.DOCTYPE_CODE_V_VISA; each class reads its
        /// own resource.
        /// </summary>
        public static string COMBO_DOCTYPE_V_VISA
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_V_VISA", Culture); }
        }

        /// <summary>
        /// NONE, REDRESS and KNOWN follow the same pattern but have no letter code in their key
        /// names.
        /// </summary>
        public static string COMBO_DOCTYPE_NONE
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_NONE", Culture); }
        }

        public static string COMBO_DOCTYPE_REDRESS
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_REDRESS", Culture); }
        }

        public static string COMBO_DOCTYPE_KNOWN
        {
            get { return ResourceManager.GetString("COMBO_DOCTYPE_KNOWN", Culture); }
        }

        /// <summary>
        /// The MESSAGE_ keys hold whole messages. A key missing from the resource returns null
        /// rather than throwing, so a caller that formats or shows the text receives null.
        /// </summary>
        public static string MESSAGE_EMPTY_PNR
        {
            get { return ResourceManager.GetString("MESSAGE_EMPTY_PNR", Culture); }
        }

        public static string MESSAGE_ERROR_REFRESHING
        {
            get { return ResourceManager.GetString("MESSAGE_ERROR_REFRESHING", Culture); }
        }

        public static string MESSAGE_REMOVE_EXISTING_SSRS
        {
            get { return ResourceManager.GetString("MESSAGE_REMOVE_EXISTING_SSRS", Culture); }
        }

        public static string MESSAGE_NO_SSRS_SELECTED
        {
            get { return ResourceManager.GetString("MESSAGE_NO_SSRS_SELECTED", Culture); }
        }

        public static string MESSAGE_UNABLE_TO_PROCESS_SSR
        {
            get { return ResourceManager.GetString("MESSAGE_UNABLE_TO_PROCESS_SSR", Culture); }
        }

        public static string MESSAGE_VISA_REMARK_FORMAT_ERROR
        {
            get { return ResourceManager.GetString("MESSAGE_VISA_REMARK_FORMAT_ERROR", Culture); }
        }

        /// <summary>
        /// The MESSAGE_LITERAL_ keys hold smaller pieces of text, such as section names, that are
        /// looked up one at a time.
        /// </summary>
        public static string MESSAGE_LITERAL_PASSENGER
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_PASSENGER", Culture); }
        }

        /// <summary>
        /// The key is spelled MANDATOY, and the property and the resource entry must keep that same
        /// spelling for the lookup to succeed.
        /// </summary>
        public static string MESSAGE_LITERAL_EMPTY_MANDATOY_FIELDS
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_EMPTY_MANDATOY_FIELDS", Culture); }
        }

        public static string MESSAGE_LITERAL_PRIMARY_DOC_INFO
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_PRIMARY_DOC_INFO", Culture); }
        }

        public static string MESSAGE_LITERAL_TSA_SECURE_FLIGHT
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_TSA_SECURE_FLIGHT", Culture); }
        }

        public static string MESSAGE_LITERAL_DOCO_VISA_TRAVEL_INFO
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCO_VISA_TRAVEL_INFO", Culture); }
        }

        public static string MESSAGE_LITERAL_DOCO_REDRESS
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCO_REDRESS", Culture); }
        }

        public static string MESSAGE_LITERAL_DOCA_DESTINATION
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCA_DESTINATION", Culture); }
        }

        public static string MESSAGE_LITERAL_DOCA_HOME
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCA_HOME", Culture); }
        }

        public static string MESSAGE_LITERAL_EMPTY
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_EMPTY", Culture); }
        }

        public static string MESSAGE_LITERAL_CHECK_FORMAT
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_CHECK_FORMAT", Culture); }
        }

        public static string MESSAGE_LITERAL_VALIDATION
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_VALIDATION", Culture); }
        }

        public static string MESSAGE_LITERAL_VISA_REQUIRED_FIELD_MISSING
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_VISA_REQUIRED_FIELD_MISSING", Culture); }
        }

        /// <summary>
        /// From here on, one key per validated field, in passenger document order: type, issuing
        /// country, nationality, names, number, gender and dates.
        /// </summary>
        public static string MESSAGE_LITERAL_DOCUMENT_TYPE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCUMENT_TYPE", Culture); }
        }

        public static string MESSAGE_LITERAL_COUNTRY_OF_ISSUE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_COUNTRY_OF_ISSUE", Culture); }
        }

        public static string MESSAGE_LITERAL_NATIONALITY
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_NATIONALITY", Culture); }
        }

        public static string MESSAGE_LITERAL_LAST_NAME
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_LAST_NAME", Culture); }
        }

        public static string MESSAGE_LITERAL_FIRST_NAME
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_FIRST_NAME", Culture); }
        }

        public static string MESSAGE_LITERAL_DOCUMENT_NUMBER
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOCUMENT_NUMBER", Culture); }
        }

        public static string MESSAGE_LITERAL_GENDER
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_GENDER", Culture); }
        }

        public static string MESSAGE_LITERAL_DOC_EXPIRY_DATE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOC_EXPIRY_DATE", Culture); }
        }

        public static string MESSAGE_LITERAL_DATE_BIRTH
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DATE_BIRTH", Culture); }
        }

        public static string MESSAGE_LITERAL_DOC_ISSUE_DATE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_DOC_ISSUE_DATE", Culture); }
        }

        /// <summary>
        /// Visa and redress fields have their own labels, apart from the primary document number
        /// and expiry date above.
        /// </summary>
        public static string MESSAGE_LITERAL_VISA_DOCUMENT_NUMBER
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_VISA_DOCUMENT_NUMBER", Culture); }
        }

        public static string MESSAGE_LITERAL_VISA_EXPIRY_DATE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_VISA_EXPIRY_DATE", Culture); }
        }

        public static string MESSAGE_LITERAL_REDRESS_NUMBER
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_REDRESS_NUMBER", Culture); }
        }

        /// <summary>
        /// The address field labels match the properties of DocaAddressModel: Country, City,
        /// AddressDetail, StateOrProvince and ZipCode.
        /// </summary>
        public static string MESSAGE_LITERAL_COUNTRY
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_COUNTRY", Culture); }
        }

        public static string MESSAGE_LITERAL_CITY
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_CITY", Culture); }
        }

        public static string MESSAGE_LITERAL_ADDRESS_DETAIL
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_ADDRESS_DETAIL", Culture); }
        }

        public static string MESSAGE_LITERAL_STATE_OR_PROVINCE
        {
            get { return ResourceManager.GetString("MESSAGE_LITERAL_STATE_OR_PROVINCE", Culture); }
        }

        public static string MESSAGE_LITERAL_ZIP_CODE
        {
            // Last key; adding a text means adding both the resource entry and a property here
            // with the same name.
            get { return ResourceManager.GetString("MESSAGE_LITERAL_ZIP_CODE", Culture); }
        }
    }
}
