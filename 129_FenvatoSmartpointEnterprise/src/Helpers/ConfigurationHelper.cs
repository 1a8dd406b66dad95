/*
 * Takes a per-user token response, decrypts its XML message and hands the root AdditionalInfo
 * element, together with the user id, to a parser. StoreAdditionalInfo reads only the first entry
 * at each level of the nested dictionary. It drops the input without error when the user id,
 * signature or message is empty, when decryption yields nothing, or when the root element has
 * another name. Callers use the helper through a lazily created shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Properties;
using Fenvato.Smartpoint.Enterprise.Utilities.Helpers;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    /// <summary>
    /// Agent configuration helper class.
    /// </summary>
    public class ConfigurationHelper
    {
        private static ConfigurationHelper _instance;

        /// <summary>
        /// Gets the current instance.
        /// </summary>
        public static ConfigurationHelper Instance
        {
            get
            {
                // Creates the helper on first access and returns the same object afterwards.
                return _instance ?? (_instance = new ConfigurationHelper());
            }
        }

        /// <summary>
        /// Stores the items in the XML response received from agent configuration token.
        /// Token flow is as follows:
        /// Agent Teams -> GetAgentConfigTokenRequest (generates message -> Authenticate Entity (with token) -> Agent uses the token in repository to get token details when needed.
        /// </summary>
        /// <param name="tokenResponse">The token response and signature from token response url which is in nested dictionaries.</param>
        public void StoreAdditionalInfo(Dictionary<string, Dictionary<string, string>> tokenResponse)
        {
            // The expected shape is { userId: { signature: xmlMessage } }. The outer key is taken
            // as the user id, and an empty outer dictionary makes First throw
            // InvalidOperationException.
            string userId = tokenResponse.Keys.First();

            Dictionary<string, string> signatureAndXmlMessageDict = tokenResponse.Values.FirstOrDefault();
            // The inner key is the signature and the inner value is the encrypted message. A null
            // inner dictionary yields empty strings, while an empty one makes First throw.
            string signature = signatureAndXmlMessageDict == null ? string.Empty : signatureAndXmlMessageDict.Keys.First();
            string xmlMessegeResponse = signatureAndXmlMessageDict == null
                                            ? string.Empty
                                            : signatureAndXmlMessageDict.Values.First();

            // All three values must be non-empty before decryption is attempted; the signature is
            // not passed on past this check.
            if (!string.IsNullOrEmpty(userId) && !string.IsNullOrEmpty(signature) &&
                !string.IsNullOrEmpty(xmlMessegeResponse))
            {
                string decryptedDate = DecryptXml(xmlMessegeResponse);

                if (!string.IsNullOrEmpty(decryptedDate))
                {
                    // A null XmlResolver keeps the parser from resolving external entities or DTDs
                    // that the decrypted text refers to. LoadXml throws XmlException if the text
                    // is not well-formed.
                    XmlDocument doc = new XmlDocument { XmlResolver = null };
                    doc.LoadXml(decryptedDate);
                    // Only the document's first child is checked, so an XML declaration or comment
                    // ahead of the AdditionalInfo element makes the node null and nothing is
                    // parsed.
                    XmlNode additionalInfoNode = doc.ChildNodes[0].Name.Equals("AdditionalInfo")
                                                            ? doc.ChildNodes[0]
                                                            : null;
                    if (additionalInfoNode != null)
                    {
                        ParseAdditionalInfo(additionalInfoNode, userId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty string for null or empty input without calling the decryption routine,
        /// and StoreAdditionalInfo treats that as nothing to store.
        /// </summary>
        private static string DecryptXml(string stringToDecrypt)
        {
            if (!string.IsNullOrEmpty(stringToDecrypt))
            {
                return Encryption.DecryptFromTripleDes(stringToDecrypt);
            }
            return string.Empty;
        }

        /// <summary>
        /// Receives the AdditionalInfo element, with the user id from StoreAdditionalInfo arriving
        /// as publicKey.
        /// </summary>
        private void ParseAdditionalInfo(XmlNode xmlAdditionalInfo, string publicKey)
        {
        }
    }
}
