/*
 * Scans the source tree for every resource key the parts look up. It fails if a key is defined
 * neither in the part's own XAML nor in the three program dictionaries, or if a translated key is
 * not a String entry. The dictionaries are loaded once into a key map. Then each part folder's .cs
 * and .xaml files are read and keys are pulled out with regular expressions, with keys given
 * through string constants or the string table resolved to their values. Failures go into sorted
 * sets so one assertion shows them all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Fenvato.Tests.Smartpoint
{
    /// <summary>
    /// The program merges its generic resources, its colour theme and its texts into the
    /// application's resources (App.OnStartup); the parts look keys up there by FindResource,
    /// TryFindResource, SetResourceReference, TranslationManager.Translate and the resource
    /// references of their XAML. FindResource throws on a missing key and Translate shows "!KEY!".
    /// </summary>
    public class ResourceKeysTests
    {
        /// <summary>
        /// Paths are relative to the repository root that RepositoryRoot finds.
        /// </summary>
        private static readonly string[] Dictionaries =
        {
            @"126_FenvatoSmartpoint/src/Themes/Generic.xaml",
            @"126_FenvatoSmartpoint/src/Themes/Default_Theme.xaml",
            @"126_FenvatoSmartpoint/src/Languages/StringResources.en-GB.xaml"
        };

        [Fact]
        public void Every_key_the_parts_look_up_is_in_the_program_dictionaries_and_every_text_is_a_string()
        {
            string root = RepositoryRoot();
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Only top-level entries with x:Key count; ToDictionary throws if two dictionaries
            // define the same key, which also fails the test.
            Dictionary<string, XElement> shipped = Dictionaries
                .SelectMany(d => XDocument.Load(Path.Combine(root, d)).Root.Elements())
                .Where(e => e.Attribute(x + "Key") != null)
                .ToDictionary(e => e.Attribute(x + "Key").Value);

            var missing = new SortedSet<string>();
            var notText = new SortedSet<string>();
            // Each top-level folder is a part, except stubs, tests, build and folders whose name
            // starts with a dot.
            foreach (string part in Directory.GetDirectories(root).Where(d => !new[] { "stubs", "tests", "build" }.Contains(Path.GetFileName(d)) && !Path.GetFileName(d).StartsWith(".")))
            {
                List<string> files = Directory.GetFiles(part, "*.*", SearchOption.AllDirectories)
                    .Where(f => (f.EndsWith(".cs") || f.EndsWith(".xaml")) && !Regex.IsMatch(f, @"[\\/](bin|obj)[\\/]")).ToList();
                var texts = files.ToDictionary(f => f, File.ReadAllText);
                // A key the part keys in its own XAML is found in the element tree before the application.
                var ownKeys = new HashSet<string>(texts.Where(t => t.Key.EndsWith(".xaml")).SelectMany(t => Matches(t.Value, "x:Key=\"([^\"]+)\"")));
                // Maps each const string name to its value across the part's files; when a name is
                // declared twice, the first match wins.
                var constants = texts.Values.SelectMany(t => Regex.Matches(t, "const string (\\w+)\\s*=\\s*\"([^\"]*)\"").Cast<Match>())
                    .GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.First().Groups[2].Value);

                foreach (KeyValuePair<string, string> file in texts)
                {
                    // In XAML, {StaticResource K}, {DynamicResource K} and {DynamicResource
                    // ResourceKey=K} give K, and a nested markup extension used as the key is not
                    // matched. In code: literal keys in FindResource, SetResourceReference and
                    // Application.Current.Resources, FindResource with a known constant, and
                    // string-table ids.
                    IEnumerable<string> keys = file.Key.EndsWith(".xaml")
                        ? Matches(file.Value, @"\{(?:Static|Dynamic)Resource\s+(?:ResourceKey=)?([^\s{}]+)\s*\}")
                        : Matches(file.Value, "FindResource\\(\\s*\"([^\"]+)\"")
                            .Concat(Matches(file.Value, "SetResourceReference\\([^,]+,\\s*\"([^\"]+)\""))
                            .Concat(Matches(file.Value, "Application\\.Current\\.Resources\\[\\s*\"([^\"]+)\""))
                            .Concat(Matches(file.Value, @"FindResource\(\s*[\w.]*\.(\w+)\s*\)").Where(constants.ContainsKey).Select(c => constants[c]))
                            .Concat(Matches(file.Value, @"(?:FindResource\(|Resources\[)\s*StringTable\.Get\((\d+)\)").Select(HiddenKey));
                    // Each failure is prefixed with the first three characters of the part's
                    // folder name, so folder names need at least three characters.
                    missing.UnionWith(keys.Where(k => !ownKeys.Contains(k) && !shipped.ContainsKey(k)).Select(k => Path.GetFileName(part).Substring(0, 3) + " " + k));

                    foreach (string text in Matches(file.Value, "TranslationManager\\.Instance\\.Translate\\(\\s*\"([^\"]+)\""))
                    {
                        XElement entry;
                        // Translate keys must be in the program dictionaries; a part's own XAML
                        // keys do not count for them.
                        if (!shipped.TryGetValue(text, out entry))
                        {
                            missing.Add(Path.GetFileName(part).Substring(0, 3) + " " + text);
                        }
                        else if (entry.Name.LocalName != "String")
                        {
                            // A key that exists but is not a String element, such as a brush, is
                            // recorded as not text.
                            notText.Add(text);
                        }
                    }
                }
            }

            Assert.Empty(missing);
            Assert.Empty(notText);
        }

        /// <summary>The key the program's string table gives hidden string <paramref name="id"/>.</summary>
        private static string HiddenKey(string id)
        {
            Type table = typeof(Fenvato.Smartpoint.Properties.Resources).Assembly.GetType("Fenvato.Smartpoint.Controls.StringTable");
            // Calls the non-public static Get(int) of the program's string table by reflection,
            // with the id parsed from the source text.
            return (string)table.GetMethod("Get", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { int.Parse(id) });
        }

        private static IEnumerable<string> Matches(string text, string pattern)
        {
            return Regex.Matches(text, pattern).Cast<Match>().Select(m => m.Groups[1].Value);
        }

        private static string RepositoryRoot()
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's base directory to the first folder holding the solution
            // file; if none is found the directory is null and the assertion fails.
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Fenvato.sln")))
            {
                directory = directory.Parent;
            }

            Assert.NotNull(directory);
            return directory.FullName;
        }
    }
}
