using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Decrypts the connections file the administration tool (Fenvato.Smartpoint.Admin, its
    /// Security class) encrypted: the first EncryptedData element (AES, the tool's key and IV)
    /// is replaced with the element it holds.
    /// </summary>
    internal static class Security
    {
        // The administration tool's key and IV, as its Security class holds them.
        private const string KEY = "BASE64_KEY_PLACEHOLDER";
        private const string IV = "BASE64_IV_PLACEHOLDER";

        internal static void DecryptXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
            {
                throw new ArgumentNullException("xmlDocument");
            }

            var elementToDecrypt = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;
            if (elementToDecrypt == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }

            var encryptedData = new EncryptedData();
            encryptedData.LoadXml(elementToDecrypt);
            var encryptedXml = new EncryptedXml();
            using (SymmetricAlgorithm algorithm = new RijndaelManaged())
            {
                algorithm.Key = Convert.FromBase64String(KEY);
                algorithm.IV = Convert.FromBase64String(IV);
                encryptedXml.ReplaceData(elementToDecrypt, encryptedXml.DecryptData(encryptedData, algorithm));
            }
        }
    }
}
