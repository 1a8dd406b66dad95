using System;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Class for all name value pairs
    /// NAME/Value
    /// </summary>
    public class NameValueInfo
    {
        public NameValueInfo()
        {
        }

        public NameValueInfo(string name, string value)
        {
            // The name argument is stored in Type, which is what equality and ToString use.
            this.Type = name;
            this.Value = value;
        }

        /// <summary>
        /// ToUpper uses the current culture and throws on a null value when capitalizeValue is
        /// true.
        /// </summary>
        public NameValueInfo(string name, string value, bool capitalizeValue)
            : this(name, capitalizeValue ? value.ToUpper() : value)
        {
        }

        public string Type { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with the current <see cref="T:System.Object" />.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object" /> is equal to the current <see cref="T:System.Object" />; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var nameValueInfo = obj as NameValueInfo;
            return nameValueInfo != null && Equals(nameValueInfo);
        }

        public bool Equals(NameValueInfo nameValueInfo)
        {
            if (nameValueInfo == null)
            {
                return false;
            }

            // Both parts compare ordinally ignoring case, so "ab"/"x" equals "AB"/"X".
            return string.Compare(Type, nameValueInfo.Type, StringComparison.OrdinalIgnoreCase) == 0 && string.Compare(Value, nameValueInfo.Value, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public override int GetHashCode()
        {
            // Any null part gives hash 0; equal objects still share it, since a null part only
            // equals another null part.
            if (this.Type==null || this.Value==null)
            {
                return 0;
            }
            // XOR of the two case-insensitive hashes matches the case-insensitive Equals above.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Type) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Value);
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Value) && string.IsNullOrEmpty(this.Type))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(this.Value))
            {
                return this.Type;
            }

            if (string.IsNullOrEmpty(this.Type))
            {
                return this.Value;
            }

            // Value is written before Type, e.g. Type "CODE" and Value "42" produce "42 - CODE".
            return string.Format("{0} - {1}", this.Value, this.Type);
        }
    }
}
