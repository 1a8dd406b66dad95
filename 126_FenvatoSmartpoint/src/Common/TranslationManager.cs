using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Gives the text of the user interface in the current language, through the translation
    /// provider the program sets (the language resource dictionaries).
    /// </summary>
    public class TranslationManager
    {
        private static readonly TranslationManager instance = new TranslationManager();

        public event EventHandler LanguageChanged;

        public static TranslationManager Instance
        {
            get { return instance; }
        }

        public ITranslationProvider TranslationProvider { get; set; }

        public CultureInfo CurrentLanguage
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set
            {
                if (!Equals(value, Thread.CurrentThread.CurrentUICulture))
                {
                    Thread.CurrentThread.CurrentUICulture = value;
                    var handler = this.LanguageChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public IEnumerable<CultureInfo> Languages
        {
            get { return this.TranslationProvider == null ? Enumerable.Empty<CultureInfo>() : this.TranslationProvider.Languages; }
        }

        /// <summary>
        /// The text of <paramref name="key"/>; "!key!" when there is no provider or no such text.
        /// </summary>
        public object Translate(string key)
        {
            if (this.TranslationProvider != null)
            {
                try
                {
                    object translated = this.TranslationProvider.Translate(key);
                    if (translated != null)
                    {
                        return translated;
                    }
                }
                catch (ResourceReferenceKeyNotFoundException)
                {
                }
            }

            return string.Format(CultureInfo.InvariantCulture, "!{0}!", key);
        }
    }

    /// <summary>
    /// Gives the texts of the user interface by key.
    /// </summary>
    public interface ITranslationProvider
    {
        object Translate(string key);

        IEnumerable<CultureInfo> Languages { get; }
    }

    /// <summary>
    /// A tree (visual or logical) walked by its parent and children.
    /// </summary>
    public interface ILinqTree<T>
    {
        IEnumerable<T> Children();

        T Parent { get; }
    }
}
