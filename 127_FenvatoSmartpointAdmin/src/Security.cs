/*
 * Encrypts and decrypts a single XML element in place using XML Encryption with a symmetric key
 * and IV built by GetKey. The file methods load the document with external resolution turned off,
 * pass it to EncryptXml or DecryptXml, and save it back over the same path. EncryptXml replaces
 * the first element with the given tag by an EncryptedData element, and DecryptXml restores the
 * first EncryptedData element, so a round trip needs the same KEY and IV on both sides.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.IO;
using System.Security.AccessControl;


namespace Fenvato.Smartpoint.Admin
{
	static class Security
    {
        static string KEY = "BASE64_KEY_PLACEHOLDER";
        static string IV = "BASE64_IV_PLACEHOLDER";

        internal static void EncryptXmlFile(string fileName, string elementName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentNullException("fileName");
            if (!System.IO.File.Exists(fileName))
                throw new FileNotFoundException(fileName);

            var xdoc = new XmlDocument();
            // A null resolver stops the loader from fetching external DTDs or entities.
            xdoc.XmlResolver = null;
            xdoc.Load(fileName);

            EncryptXml(xdoc, elementName); // See below
            // Saving to the same path overwrites the plaintext file with the encrypted version.
            xdoc.Save(fileName);
        }

        internal static void DecryptXmlFile(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
                throw new ArgumentNullException("fileName");
            if (!File.Exists(fileName))
                throw new FileNotFoundException(fileName);
            var xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(fileName);

            DecryptXml(xdoc); // See below
            xdoc.Save(fileName);
        }

        internal static void EncryptXml(XmlDocument xmlDocument, string elementName)
        {
            if (xmlDocument == null)
                throw new ArgumentNullException("Doc");
            if (elementName == null)
                throw new ArgumentNullException("ElementToEncrypt");

            var sa = GetKey();

            // Only the first element with this tag is encrypted; the list indexer yields null when
            // there is none, which the check below turns into an XmlException.
            var elementToEncrypt = xmlDocument.GetElementsByTagName(elementName)[0] as XmlElement;
            if (elementToEncrypt == null)
                throw new XmlException("The specified element was not found");

            EncryptedXml eXml = new EncryptedXml();

            // Passing false encrypts the whole element, tags included, which matches the Element
            // type set below and the false given to ReplaceElement.
            byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, sa, false);

            EncryptedData edElement = new EncryptedData();
            edElement.Type = EncryptedXml.XmlEncElementUrl;

            string EncryptionMethodAlgorithm = EncryptedXml.XmlEncAES256Url;
            edElement.EncryptionMethod = new EncryptionMethod(EncryptionMethodAlgorithm);

            edElement.CipherData.CipherValue = encryptedElement;

            EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);            
        }

        internal static void DecryptXml(XmlDocument xmlDocument)
        {
            if (xmlDocument == null)
                throw new ArgumentNullException("Doc");
            SymmetricAlgorithm sa = GetKey();

            // Only the first EncryptedData element is decrypted; any others stay encrypted.
            XmlElement elementToDecrypt = xmlDocument.GetElementsByTagName("EncryptedData")[0] as XmlElement;
            if (elementToDecrypt == null)
                throw new XmlException("The EncryptedData element was not found.");

            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(elementToDecrypt);
      
            EncryptedXml eXml = new EncryptedXml();

            byte[] decryptedElement = eXml.DecryptData(edElement, sa);

            // Swaps the EncryptedData element for the parsed plaintext XML.
            eXml.ReplaceData(elementToDecrypt, decryptedElement);
        }

        private static SymmetricAlgorithm GetKey()
        {     
            // A new algorithm object is built on each call, so encryption and decryption share
            // only the static key and IV strings.
            SymmetricAlgorithm sa = new RijndaelManaged();

            sa.Key = Convert.FromBase64String(KEY);
            sa.IV = Convert.FromBase64String(IV);

            return sa;
        }
    }
}
