using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Xml.Linq;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.Smartpoint.Plugins.APISManager.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Plugins.APISManager.Settings
{
    /// <summary>
    /// Represents a language.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        public Language()
        {
            // Nothing to do
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Language"/> class.
        /// </summary>
        /// <param name="pstrCode">The language code.</param>
        /// <param name="pstrName">The language name.</param>
        public Language(string pstrCode, string pstrName)
        {
            Code = pstrCode;
            Name = pstrName;
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Represents a mapping between two systems.
    /// </summary>
    public class Mapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Mapping"/> class.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="parameterMapping">The parameter mapping.</param>
        public Mapping(string parameterName, string parameterMapping)
        {
            Name = parameterName;
            MappingString = parameterMapping;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the mapping string.
        /// </summary>
        /// <value>
        /// The mapping.
        /// </value>
        public string MappingString { get; set; }
    }

    /// <summary>
    /// Holds a single code string in Cod and does nothing else.
    /// </summary>
    public class ThreeLetterCode
    {
        /// <summary>
        /// Gets or sets the cod.
        /// </summary>
        public string Cod { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThreeLetterCode"/> class.
        /// </summary>
        public ThreeLetterCode()
        {
        }
    }

    /// <summary>
    /// Represents the APIS settings loaded from the XML configuration file.
    /// </summary>
    public class ApisSettings
    {
        /// <summary>
        /// A string that represents the path in the plugin assembly where the resource file resides.
        /// </summary>
        public const string ApisSettingsResourcePath = "Fenvato.Smartpoint.Plugins.APISManager.ApisSettings.xml";

        /// <summary>
        /// The GenderList
        /// </summary>
        private static System.Collections.ObjectModel.ObservableCollection<SsrGender> genderList;

        /// <summary>
        /// The command mapping
        /// </summary>
        private static List<Mapping> mappings;

        /// <summary>
        /// The list of three letter ISO codes.
        /// </summary>
        private static List<string> threeLetterCodes = new List<string>();

        /// <summary>
        /// The DocumentTypeDocoVisaList
        /// </summary>
        private static List<ComboElement> documentTypeDocoVisaList = null;

        /// <summary>
        /// The document type d o c s list
        /// </summary>
        private static List<ComboElement> documentTypeDocsList = null;

        private static List<ComboElement> documentTypeDocoRedressList = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApisSettings"/> class.
        /// </summary>
        public ApisSettings()
        {
            // CountryList is static but set in the instance constructor, so each new ApisSettings
            // swaps the collection any view has already bound to.
            CountryList = new System.Collections.ObjectModel.ObservableCollection<Country>(Country.AllCountries);
            // Mappings stays null until an ApisSettings has been constructed, because only
            // PopulateMappings fills it.
            PopulateMappings();
        }

        /// <summary>
        /// Gets the gender list.
        /// </summary>
        /// <value>
        /// The gender list.
        /// </value>
        public static System.Collections.ObjectModel.ObservableCollection<SsrGender> GenderList
        {
            get
            {
                // An empty collection is treated the same as null, so the lookup runs again on
                // each get until RetrieveAll yields at least one gender.
                if (genderList == null || !genderList.Any())
                {
                    IEnumerable<SsrGender> allGenders = SsrGender.RetrieveAll();

                    // When RetrieveAll gives null or nothing, the field is left alone and the
                    // getter can return null, which callers must allow for.
                    if (allGenders != null && allGenders.Any())
                    {
                        genderList = new System.Collections.ObjectModel.ObservableCollection<SsrGender>(allGenders);
                    }
                }

                return genderList;
            }
        }

        /// <summary>
        /// Gets the document type document visa list.
        /// </summary>
        public static List<ComboElement> DocumentTypeDocoVisaList
        {
            get
            {
                // Built once on first use and then shared; callers get the same list instance, so
                // any change they make to it is seen everywhere.
                if (documentTypeDocoVisaList == null)
                {
                    documentTypeDocoVisaList = new List<ComboElement>();
                    documentTypeDocoVisaList.Add(new ComboElement(Resources.COMBO_DOCTYPE_V_VISA, "V"));
                    // The second entry is built without a code value, which gives the user a way
                    // to pick no visa document.
                    documentTypeDocoVisaList.Add(new ComboElement(Resources.COMBO_DOCTYPE_NONE));
                }

                return documentTypeDocoVisaList;
            }
        }

        /// <summary>
        /// Gets the document type document's list.
        /// </summary>
        public static List<ComboElement> DocumentTypeDocsList
        {
            get
            {
                if (documentTypeDocsList == null)
                {
                    documentTypeDocsList = new List<ComboElement>();
                    // The second argument is the document type code, for example "P" for a
                    // passport or "IP" for a passport card, and the first is the localized text
                    // shown in the combo.
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_P_PASSENGER_PASSPORT, "P"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_A_IDENTITY_CARD, "A"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_C_IDENTITY_CARD, "C"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_I_IDENTITY_CARD, "I"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_IP_PASSPORT_CARD, "IP"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_AC_CREW_MEMBER_CERTIFICATE, "AC"));
                    documentTypeDocsList.Add(new ComboElement(Resources.COMBO_DOCTYPE_F_NON_STD_APPROVED_DOC, "F"));
                }

                return documentTypeDocsList;
            }
        }

        public static List<ComboElement> DocumentTypeDocoRedressList 
        {
            get
            {
                if (documentTypeDocoRedressList == null)
                {
                    documentTypeDocoRedressList = new List<ComboElement>();
                    // "R" marks a redress number and "K" marks a known traveller number, and both
                    // are built once and shared like the other lists.
                    documentTypeDocoRedressList.Add(new ComboElement(Resources.COMBO_DOCTYPE_REDRESS, "R"));
                    documentTypeDocoRedressList.Add(new ComboElement(Resources.COMBO_DOCTYPE_KNOWN, "K"));
                }

                return documentTypeDocoRedressList;
            }
        }

        /// <summary>
        /// Gets the three letter ISO codes in a collection form.
        /// </summary>
        public static IEnumerable<string> ThreeLetterCodes
        {
            get
            {
                // AsEnumerable hands back the same list typed as IEnumerable, so a caller can
                // still cast it back to List and change it.
                return threeLetterCodes.AsEnumerable();
            }
        }

        /// <summary>
        /// Gets the command mappings.
        /// </summary>
        public static IEnumerable<Mapping> Mappings
        {
            get
            {
                // Returns null if PopulateMappings has never run.
                return mappings;
            }
        }

        /// <summary>
        /// Gets or sets the country list.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<Country> CountryList { get; set; }

        /// <summary>
        /// Populates the parameter mappings. To find out which parameter should be
        /// used depending the GDS, parse the configuration file.
        /// </summary>
        public void PopulateMappings()
        {
            // Loads the embedded XML with the path held in ApisSettingsResourcePath, so a renamed
            // namespace or file changes the resource name and the lookup no longer finds it.
            var s = this.GetType().Assembly.GetManifestResourceStream(ApisSettingsResourcePath);
            var l = XElement.Load(s);
            // Only GDS elements whose code attribute equals this value are read, so the mappings
            // depend on the booking system active when the settings object is built.
            string gdsCode = UIHelper.Instance.CurrentTEControl.Gds.ToCode();

            var mappingCodes = from code in l.Descendants("MappingSettings").Descendants("GDS")
                         where code.Attribute("code").Value == gdsCode
                         select code;

            // Descendants() takes every element at any depth under the matching GDS nodes, and
            // each one must carry both a name and a mapping attribute, or reading Value throws.
            var codes = from code in mappingCodes.Descendants()
                select new
                {
                    Name = code.Attribute("name").Value,
                    Mapping = code.Attribute("mapping").Value
                };

            // The static list is replaced, not appended to, so every new ApisSettings instance
            // reloads the mappings for the current GDS and drops the ones from before.
            mappings = new List<Mapping>();

            foreach (var item in codes)
            {
                mappings.Add(new Mapping(item.Name, item.Mapping));
            }
        }
    }
}
