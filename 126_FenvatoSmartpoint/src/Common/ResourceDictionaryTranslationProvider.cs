/*
 * Translates keys by looking them up in the running application's resources, and offers en-US and
 * de as its cultures.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Fenvato.Smartpoint.Common
{
	public class ResourceDictionaryTranslationProvider : ITranslationProvider
	{
        public ResourceDictionaryTranslationProvider()
        {
        }
        /// <summary>
        /// FindResource throws when no resource has this key.
        /// </summary>
        public object Translate(string key)
        {
            return System.Windows.Application.Current.FindResource(key);
        }

		public IEnumerable<CultureInfo> Languages
		{
			get
			{
				yield return new CultureInfo("en-US");
				yield return new CultureInfo("de");
			}
		}
	}
}
