using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Globalization;
using Fenvato.Core.Attributes;

namespace Fenvato.Core.Helpers
{
	/// <summary>
	/// Description extension methods for Enumerations
	/// </summary>
	public static class EnumHelper
	{
		private static readonly TextInfo RateTextInfo = new CultureInfo("en-US", false).TextInfo;

		private static readonly ConcurrentDictionary<Enum, string> DescriptionsCache = new ConcurrentDictionary<Enum, string>();
		private static readonly ConcurrentDictionary<Enum, string> UrlsCache = new ConcurrentDictionary<Enum, string>();

		public static string GetImageUrlAttributesString(this Enum value)
		{
			// Results are cached per enum value, including a null for values with no matching
			// field.
			return UrlsCache.GetOrAdd(value, v =>
			{
				var fieldInfo = v.GetType().GetField(v.ToString());
				// Combined flag values or undefined numbers have no field, so null is returned and
				// cached.
				if (null == fieldInfo) { return null; }
				var attribs = (ImageUrlAttribute[])fieldInfo.GetCustomAttributes(typeof(ImageUrlAttribute), false);
				// Without an ImageUrl attribute the enum name itself is returned.
				return attribs.Length > 0 ? attribs[0].ImageUrl : v.ToString();
			});
		}

		/// <summary>
		/// This method is used for creating a ring of items. By using this method you continuously receive items in circle.
		/// Example 1-2-3-31-1-2-3-1-2-3-31... 
		/// </summary>
		/// <exception cref="ArgumentException">Generates exception if the arguments is not Enum type.</exception>
		public static T Next<T>(this T src) where T : struct
		{
			if (!typeof(T).IsEnum)
				throw new ArgumentException(string.Format("Argumnent {0} is not an Enum", typeof(T).FullName));

			// Values come in ascending numeric order, so the last value wraps to the first. An
			// undefined value gives index -1 and returns the first value.
			T[] values = (T[])Enum.GetValues(src.GetType());
			int j = Array.IndexOf<T>(values, src) + 1;
			return (values.Length == j) ? values[0] : values[j];
		}

		public static T StringToEnum<T>(string name)
		{
			// Parsing is case-sensitive and throws on an unknown name.
			return (T)Enum.Parse(typeof(T), name);
		}

		/// <summary>
		/// Get the Description Attribute of a Custom Enum
		/// </summary>
		/// <param name="value">Enum Type</param>
		/// <param name="usePluralForm">Defines plural form for word</param>
		/// <param name="useOriginalCase">Defines case of word</param>
		/// <returns>String value associated with custom Enum type.</returns>
		public static string ToDescriptionString(this Enum value, bool usePluralForm = false, bool useOriginalCase = false)
		{
			// The raw description is cached; casing and plural handling run on each call.
			string description = DescriptionsCache.GetOrAdd(value, v =>
			{
				var fieldInfo = v.GetType().GetField(v.ToString());
				if (null == fieldInfo)
				{
					return null;
				}
				var attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
				return attributes.Length > 0 ? attributes[0].Description : v.ToString();
			});
			// Needs to be converted
			if (!useOriginalCase && description != null)
			{
				// Lower-casing first makes ToTitleCase capitalise all-caps words too. Example:
				// "KING BED" becomes "King Bed".
				description = RateTextInfo.ToTitleCase(RateTextInfo.ToLower(description));
			}
			// Converts description to plural form
			if (usePluralForm)
			{
				// A null description here throws, since only the casing step checks for null.
				string pluralEnd = description.EndsWith("s") ? string.Empty : "s";
				description = $"{description}{pluralEnd}";
			}
			return description;
		}
	}
}
