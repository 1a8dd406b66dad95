using System.Windows;

namespace Fenvato.SPInterceptor
{
    /// <summary>
    /// A text of the configuration: the program's string resource of that key when it has one
    /// (so the text follows the program's language), else the text as written.
    /// </summary>
    public class LocalizeText
    {
        public LocalizeText(string key)
        {
            this.Key = key ?? string.Empty;
        }

        public string Key { get; private set; }

        public string Text
        {
            get
            {
                string localized = Application.Current == null || this.Key.Length == 0 ? null : Application.Current.TryFindResource(this.Key) as string;
                return localized ?? this.Key;
            }
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
