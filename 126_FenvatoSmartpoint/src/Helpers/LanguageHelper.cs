/*
 * Lists the cultures whose string dictionary was compiled into the assembly, by scanning entry
 * names in its WPF .g.resources stream. The list is built on the first read of
 * SupportedLanguagesList and reused afterwards through the one shared instance.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// The languages the program's texts exist in: one for each Languages/StringResources.xx.xaml
    /// the program carries.
    /// </summary>
    public sealed class LanguageHelper
    {
        /// <summary>
        /// Created during the class's static initialization; the private constructor keeps it the
        /// only instance.
        /// </summary>
        private static readonly LanguageHelper instance = new LanguageHelper();

        /// <summary>
        /// Stays null until the first read of SupportedLanguagesList fills it.
        /// </summary>
        private ObservableCollection<CultureInfo> supportedLanguages;

        private LanguageHelper()
        {
        }

        public static LanguageHelper Instance
        {
            get { return instance; }
        }

        public ObservableCollection<CultureInfo> SupportedLanguagesList
        {
            // Only the first read scans the resources. Every later read returns the same
            // collection, so a change made to it through one reader is seen by all others.
            get { return this.supportedLanguages ?? (this.supportedLanguages = new ObservableCollection<CultureInfo>(FindLanguages())); }
        }

        private static CultureInfo[] FindLanguages()
        {
            var assembly = typeof(LanguageHelper).Assembly;
            // WPF keeps compiled XAML as BAML entries in a resource named after the assembly plus
            // .g.resources. If that stream is absent, the result is an empty list rather than an
            // error.
            string resourcesName = assembly.GetName().Name + ".g.resources";
            using (var stream = assembly.GetManifestResourceStream(resourcesName))
            {
                if (stream == null)
                {
                    return new CultureInfo[0];
                }

                using (var reader = new ResourceReader(stream))
                {
                    // For example, languages/stringresources.fr-ca.baml yields fr-CA and
                    // languages/stringresources.de.baml yields de. A three-letter code, or a
                    // dictionary in another folder, does not match and is skipped.
                    var pattern = new Regex(@"^languages/stringresources\.(?<culture>[a-z]{2}(-[a-z]{2})?)\.baml$", RegexOptions.IgnoreCase);
                    // Sorting by culture name keeps the list order independent of the order of
                    // entries inside the resource stream.
                    return reader.Cast<DictionaryEntry>()
                        .Select(entry => pattern.Match((string)entry.Key))
                        .Where(match => match.Success)
                        .Select(match => new CultureInfo(match.Groups["culture"].Value))
                        .OrderBy(culture => culture.Name)
                        .ToArray();
                }
            }
        }
    }
}
