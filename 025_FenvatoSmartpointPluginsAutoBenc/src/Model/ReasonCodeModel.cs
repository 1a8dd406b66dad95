/*
 * Holds a titled list of key/value reason pairs and a placeholder string. The parameterless
 * constructor seeds one "NO DATA" entry, while the list constructor copies the given pairs minus
 * duplicates.
 */
using System.Collections.Generic;
using System.Linq;
namespace Fenvato.Smartpoint.Plugins.AutoBenchmarking.Model
{
    public class ReasonCodeModel
    {
        private string placeholder;

        private List<KeyValuePair<string, string>> reasons = new List<KeyValuePair<string, string>>();

        public ReasonCodeModel()
        {
            this.reasons.Add(new KeyValuePair<string, string>(string.Empty, "NO DATA"));
        }

        public ReasonCodeModel(List<KeyValuePair<string, string>> reasons)
        {
            // Null or empty input leaves the list empty, without the "NO DATA" entry.
            var reasonsWtihoutDuplicates = RemoveDuplicatedReasons(reasons);
            this.reasons.AddRange(reasonsWtihoutDuplicates);
        }

        public string Title { get; set; }

        public List<KeyValuePair<string, string>> Reasons
        {
            get { return this.reasons; }
        }

        public string Placeholder
        {
            get
            {
                return this.placeholder;
            }
            set
            {
                // Wraps the value in percent signs, so "X" reads back as "%X%".
                placeholder = "%" + value + "%";
            }
        }

        private List<KeyValuePair<string, string>> RemoveDuplicatedReasons(List<KeyValuePair<string, string>> retrievedReasons)
        {
            var cleanedList = new List<KeyValuePair<string, string>>();

            if (retrievedReasons != null && retrievedReasons.Any())
            {
                // Pairs are duplicates only when key and value both match; the first of each group
                // is kept, in first-seen order.
                cleanedList = retrievedReasons.GroupBy(x => new { x.Key, x.Value }).Select(g => g.First()).ToList();
            }
            return cleanedList;
        }
    }
}
