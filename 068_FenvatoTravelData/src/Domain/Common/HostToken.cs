using System;
using System.Linq;
using Fenvato.TravelData.Helpers;
using System.IO;
using System.IO.Compression;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Provides a way to access host information if any is returned in the UAPI producing host specific information such as plate commission by GDS or TBO's.  
    /// These are opaque tokens to the consumer and therefore the consumer need not look into them.
    /// </summary>
    public class HostToken
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HostToken" /> class.
        /// </summary>
        /// <param name="host">The host (MAX LENGTH: 16).</param>
        /// <exception cref="System.ArgumentNullException">host</exception>
        public HostToken(string host)
        {
            Verify.ArgumentIsNotNullOrEmpty("host", host);

            Host = host;
            // With no key supplied, the key helper decides what key this token receives.
            Key = KeyGenerationHelper.ValidateKey(null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostToken" /> class.
        /// </summary>
        /// <param name="host">The host (MAX LENGTH: 16).</param>
        /// <param name="key">The key.</param>
        public HostToken(string host, string key)
        {
            // This overload does not check the host, so null or empty is accepted here, unlike the
            // single-argument constructor.
            Host = host;
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostToken" /> class.
        /// </summary>
        /// <param name="host">The host (MAX LENGTH: 16).</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public HostToken(string host, string key, string value)
        {
            // The key is checked before the value, so a bad key throws even when the value is also
            // missing.
            Key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            Host = host;
            Value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HostToken" /> class.
        /// </summary>
        /// <param name="host">The host (MAX LENGTH: 16).</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="segmentReference">The segment reference</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        public HostToken(string host, string key, string value, string segmentReference) //added internal segment reference
        {
            // Same checks as the three-argument constructor; the segment reference is stored
            // without validation.
            Key = KeyGenerationHelper.ValidateKey(key);
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            Host = host;
            Value = value;
            SegmentReference = segmentReference;
        }

        /// <summary>
        /// Gets or sets the host (MAX LENGTH: 16).
        /// </summary>
        /// <value>The host.</value>
        public string Host { get; internal set; }

        /// <summary>
        /// Optional with 1G RPH
        /// </summary>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; internal set; }
        
        /// <summary>
        /// Gets or sets the value (MAX LENGTH: 16384).
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; internal set; }

        /// <summary>
        /// Markers that follow each embedded encoded value inside Value; the text before a marker,
        /// back to the previous '}', is the encoded part.
        /// </summary>
        private const string _currencyCodeDelimiter = "{CC@@@ET}";
        private const string _infoSourceDelimiter = "{IS@@@}";
        private const string _closingDelimiterCharacter = "}";
        /// <summary>
        /// Leading text that the decompressed value may start with; it is removed before the value
        /// is returned.
        /// </summary>
        private const string _decodedValuePrefix = "��\0\u0005t\0";

        /// <summary>
        /// Gets the adapter code. Used to extract info source token.
        /// </summary>
        /// <value>The adapter code.</value>
        public string AdapterCode
        {
            get
            {
                // Decoded from Value on every read, so this repeats the work and can throw if the
                // embedded text is not valid Base64 or gzip.
                return DecodedInfoSourceValue;
            }
        }

        /// <summary>
        /// Gets the currency code.  Used to extract currency token.
        /// </summary>
        /// <value>The currency code.</value>
        public string CurrencyCode
        {
            get
            {
                return DecodedCurrencyCodeValue;
            }
        }

        /// <summary>
        /// Gets the decoded currency code value.
        /// </summary>
        /// <value>The decoded currency code value.</value>
        internal string DecodedCurrencyCodeValue
        {
            get
            {
                // An absent marker or a whitespace-only segment yields an empty string rather than
                // an error.
                var currencyCodeRawValue = GetEncodedValue(Value, _currencyCodeDelimiter);

                if (!string.IsNullOrWhiteSpace(currencyCodeRawValue))
                {
                    return GetDecodedValue(currencyCodeRawValue);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the decoded information source value.
        /// </summary>
        /// <value>The decoded information source value.</value>
        internal string DecodedInfoSourceValue
        {
            get
            {
                var infoSourceRawValue = GetEncodedValue(Value, _infoSourceDelimiter); // parse the 64 base encoded info source value from the 8361 or other host token info.

                if (!string.IsNullOrWhiteSpace(infoSourceRawValue))
                {
                    return GetDecodedValue(infoSourceRawValue);
                }
                return string.Empty;
            }
        }

        internal string EncodedCurrencyCodeValue
        {
            get
            {
                return GetEncodedValue(Value, _currencyCodeDelimiter);
            }
        }

        internal string EncodedInfoSourceValue
        {
            get
            {
                //sample of infosource value...:{V}H03H00HWESs382fUpveCTUz18GRrAFQ==
                return GetEncodedValue(Value, _infoSourceDelimiter); // parse the 64 base encoded info source value from the 8361 or other host token info.
            }
        }


        /// <summary>
        /// Returns the substring upto the string that indicates a key word, 
        /// e.g{IS@@@} or {CC@@@ET} for that yxml fragment. 
        /// The delimiter and the characters up to the 
        /// first '}'character is found out from the end will be excluded.
        /// </summary>
        /// <param name="value">value to be parsed</param>
        /// <param name="delimiter">delimiter that indicates the nested encoded string</param>
        /// <returns>the nested encoded string which contains
        /// a decodable value after {IS@@} or {C@@C@ET}</returns>
        private static string GetEncodedValue(string value, string delimiter)
        {
            // Only the first occurrence of the delimiter is used; later occurrences are ignored.
            if (!string.IsNullOrWhiteSpace(value) && value.Contains(delimiter))
            {
                var startPosition = value.IndexOf(delimiter);

                //Start Parsing here from whats given to us from parameter string, value.
                //Value is full string before IS@@S value or CC@@@ET value within LocatorToken iterating for type field in the fragment.
                var preliminaryValue = value.Substring(0, startPosition);

                //Remove the preliminary value if present, 
                //which includes the string before
                //the first opening brace"{"
                if (preliminaryValue.Contains(_closingDelimiterCharacter))
                {
                    // Everything before the last '}' ahead of the marker belongs to earlier
                    // fields; for "{V}abc{IS@@@}" the result is "abc".
                    var lastIndexClosingString = preliminaryValue.LastIndexOf(_closingDelimiterCharacter);
                    return preliminaryValue.Substring(lastIndexClosingString + 1);
                }
                else
                {
                    return preliminaryValue;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the decoded value.
        /// </summary>
        /// <param name="encodedValue">The encoded value.</param>
        /// <returns></returns>
        private static string GetDecodedValue(string encodedValue)
        {
            // Throws FormatException when the extracted text is not valid Base64; callers do not
            // catch it.
            byte[] bData = Convert.FromBase64String(encodedValue); 
            MemoryStream msData = new MemoryStream(bData); //fill memory stream with decoded bytes
            string retVal = null;

            // The outer using disposes the gzip stream, which also closes the memory stream under
            // it.
            using (Stream decompressStream = new GZipStream(msData, CompressionMode.Decompress))
            using (StreamReader sReader = new StreamReader(decompressStream))
            {
                retVal = sReader.ReadToEnd();
                decompressStream.Dispose();
            }

            return TrimPrefixFromDecodedValue(retVal);
        }

        /// <summary>
        /// Trims the prefix from decoded value.
        /// </summary>
        /// <param name="decompressedValue">The decompressed value.</param>
        /// <returns></returns>
        private static string TrimPrefixFromDecodedValue(string decompressedValue)
        {
            string retVal = null;
            // The prefix is looked for anywhere, but the cut is always taken from the start of the
            // string.
            if (decompressedValue.Contains(_decodedValuePrefix))
            {
                // One more character than the prefix length is dropped, so the character after the
                // prefix is removed as well.
                retVal = decompressedValue.Substring(_decodedValuePrefix.Length + 1);
            }
            else
            {
                retVal = decompressedValue;
            }

            return retVal;
        }
    }
}
