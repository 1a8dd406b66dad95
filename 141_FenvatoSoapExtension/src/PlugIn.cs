/*
 * Encrypts the SOAP body of outgoing messages and decrypts incoming ones, on both client and
 * server. An attribute on a web method supplies four RSA keys in XML form, and the framework
 * passes them through GetInitializer and Initialize into the extension. ChainStream swaps in a
 * memory buffer. At AfterSerialize the buffered text goes through MessageToSend to the real
 * stream, and at BeforeDeserialize the real stream goes through MessageReceived into the buffer.
 * The client sends with the client-to-server public key and reads with the server-to-client
 * private key, and the server does the reverse. Failures are stored in message.Exception instead
 * of being thrown.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.IO;
using System.Web;


namespace Fenvato.SoapExtension
{
  public class EncryptionExtension : System.Web.Services.Protocols.SoapExtension
	{
		/// <summary>
		/// Buffer handed to the framework: the serializer writes into it and the deserializer reads
		/// from it, while outwardStream carries the wire text.
		/// </summary>
		private Stream inwardStream;
	  private Stream outwardStream;

    /// <summary>
    /// Keys are RSA key XML strings, and a null or empty key means that direction passes through
    /// unchanged.
    /// </summary>
    string clientToServerPrivateKey { get; set; }
    string serverToClientPublicKey { get; set; }
    string serverToClientPrivateKey { get; set; }
    string clientToServerPublicKey { get; set; }

		/// <summary>
		/// Returns an attribute with no keys, so every key stays null and messages pass through
		/// untouched.
		/// </summary>
		public override object GetInitializer(Type serviceType)
		{
			return new EncryptionExtensionAttribute();
		}

		/// <summary>
		/// Returns the method's own attribute so its key properties reach Initialize.
		/// </summary>
		public override object GetInitializer(LogicalMethodInfo methodInfo, SoapExtensionAttribute attribute)
		{
			return (EncryptionExtensionAttribute)attribute;
		}

		/// <summary>
		/// Runs with the object returned by GetInitializer and copies its four keys into this
		/// instance before any message stage.
		/// </summary>
		public override void Initialize(Object initializer)
		{
      clientToServerPublicKey = ((EncryptionExtensionAttribute)initializer).ClientToServerPublicKey;
      clientToServerPrivateKey = ((EncryptionExtensionAttribute)initializer).ClientToServerPrivateKey;
      serverToClientPublicKey = ((EncryptionExtensionAttribute)initializer).ServerToClientPublicKey;
      serverToClientPrivateKey = ((EncryptionExtensionAttribute)initializer).ServerToClientPrivateKey;
		}

		/// <summary>
		/// Keeps the wire stream and returns a fresh buffer that the framework uses in its place
		/// for this message.
		/// </summary>
		public override Stream ChainStream(Stream stream)
		{
			outwardStream = stream;
			inwardStream = new MemoryStream();
			return inwardStream;
		}

		public override void ProcessMessage(SoapMessage message)
		{
			switch (message.Stage)
			{
				case SoapMessageStage.BeforeSerialize:
					break;
				case SoapMessageStage.AfterSerialize:
					// The serializer leaves the buffer positioned at its end, so it must be
					// rewound before reading.
					inwardStream.Position = 0;
					StreamReader inwardReader = new StreamReader(inwardStream);
					StreamWriter outwardWriter = new StreamWriter(outwardStream);

					string messageSending = inwardReader.ReadToEnd();
					messageSending = MessageToSend(messageSending, message);
					outwardWriter.Write(messageSending);
					// StreamWriter buffers its output, so without Flush the text may never reach
					// the wire stream.
					outwardWriter.Flush();
					break;
				case SoapMessageStage.BeforeDeserialize:
					StreamReader outwardReader = new StreamReader(outwardStream);
					StreamWriter inwardWriter = new StreamWriter(inwardStream);

					string messageReceived = outwardReader.ReadToEnd();
					messageReceived = MessageReceived(messageReceived, message);
          if (messageReceived == null) //An error occurred, we've set the error in the message obejct so just exit
            return;
					inwardWriter.Write(messageReceived);
					inwardWriter.Flush();
					// Rewinds so the deserializer reads the decrypted text from its start.
					inwardStream.Position = 0;
					break;
				case SoapMessageStage.AfterDeserialize:
					break;
			}
		}

    private string MessageToSend(string messageText, SoapMessage message)
    {
      XmlDocument xmlDocument = new XmlDocument();
      // A SoapClientMessage means this code runs on the client, and any other message means it
      // runs on the server.
      if(message is SoapClientMessage) //If this is on the client then encrpyt it
      {
        try
        {
          if (clientToServerPublicKey != null && clientToServerPublicKey.Length > 0) //There's a public key so encrpyt the message with that
          {
            xmlDocument.LoadXml(messageText);
            Encrypt(xmlDocument, clientToServerPublicKey);
            messageText = xmlDocument.InnerXml;
          }
        }
        catch (Exception ex)
        {
          // The error is attached to the message as a client fault and null tells ProcessMessage
          // to stop.
          message.Exception = new SoapException("An error occured on the client. Please check the inner exception for details.", SoapException.ClientFaultCode, ex);
          return null;
        }
      }
      else //If this is on the server then encrpyt it
      {
        try
        {
          if (serverToClientPublicKey != null && serverToClientPublicKey.Length > 0) //There's a public key so encrpyt the message with that
          {
            xmlDocument.LoadXml(messageText);
            Encrypt(xmlDocument, serverToClientPublicKey);
            messageText = xmlDocument.InnerXml;
          }
        }
        catch (Exception ex)
        {
          message.Exception = new SoapException("An error occured on the server. Please check the inner exception for details.", SoapException.ServerFaultCode, ex);
          return null;
        }
      }
      return messageText;
    }

    private string MessageReceived(string messageText, SoapMessage message)
    {
      XmlDocument xmlDocument = new XmlDocument();
      // With no resolver, loading never fetches external entities or DTDs.
      xmlDocument.XmlResolver = null;
      if (message is SoapServerMessage) //If this is on the server then decrpyt it
      {
        try
        {
          xmlDocument.LoadXml(messageText);
          if (clientToServerPrivateKey != null && clientToServerPrivateKey.Length > 0) //There's a private key so decrypt the message with that
          {
            // Encryption replaces the soap:Body element, so finding one here means the request
            // arrived unencrypted and it is rejected as a client fault. GetElementsByTagName
            // matches the qualified name literally.
            if (xmlDocument.GetElementsByTagName("soap:Body").Count > 0)
            {
              message.Exception = new SoapException("Encrypted message expected, please resend.", SoapException.ClientFaultCode);
              return null;
            }
            Decrypt(xmlDocument, clientToServerPrivateKey);
            messageText = xmlDocument.InnerXml;
          }
        }
        catch (Exception ex)
        {
          message.Exception = new SoapException("An error occured on the server. Please check the inner exception for details.", SoapException.ServerFaultCode, ex);
          return null;
        }
      }
      else //If this is on the client then decrypt it
      {
        try
        {
          // Without a configured private key, the response text is returned unchanged and is never
          // parsed.
          if (serverToClientPrivateKey != null && serverToClientPrivateKey.Length > 0)
          {
            xmlDocument.LoadXml(messageText);
            Decrypt(xmlDocument, serverToClientPrivateKey);
            messageText = xmlDocument.InnerXml;
          }
        }
        catch (Exception ex)
        {
          message.Exception = new SoapException("An error occured on the client. Please check the inner exception for details.", SoapException.ClientFaultCode, ex);
          return null;
        }
      }
      return messageText;
    }
    
    /// <summary>
    /// Each call uses a new XmlEncryption, so no key material is shared between messages.
    /// </summary>
    private void Encrypt(XmlDocument xmlDocument, string publicKey)
    {
      XmlEncryption xmlEncryption = new XmlEncryption();
      xmlEncryption.EncryptDocument(xmlDocument, publicKey);
    }

    private void Decrypt(XmlDocument xmlDocument, string privateKey)
    {
      XmlEncryption xmlEncryption = new XmlEncryption();
      xmlEncryption.DecryptDocument(xmlDocument, privateKey);
    }
	}

	/// <summary>
	/// Restricted to methods, and ExtensionType tells the framework which extension to create for
	/// them.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class EncryptionExtensionAttribute : SoapExtensionAttribute
	{
		/// <summary>
		/// The framework uses this value to order this extension among others on the same method.
		/// </summary>
		public override int Priority { get; set; }

    public string ClientToServerPrivateKey { get; set; }
    public string ClientToServerPublicKey { get; set; }
    public string ServerToClientPrivateKey { get; set; }
    public string ServerToClientPublicKey { get; set; }

		public override Type ExtensionType
		{
			get { return typeof(EncryptionExtension); }
		}
	}

  internal class XmlEncryption
  {
    internal void EncryptDocument(XmlDocument xmlDocument, string publicKey)
    {
      //Takes an XML document and an RSA Key, encrypts the SOAP body element using an AES key, then encrpyts the AES key using the RSA Key

      EncryptedXml e = new EncryptedXml();
      // The Id "soap:Body" is what the encrypted key's DataReference "#soap:Body" points at.
      EncryptedData d = new EncryptedData();
      d.Type = "http://www.w3.org/2001/04/xmlenc#Element";
      d.Id = "soap:Body";
      d.EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#aes256-cbc");

      // Takes the first element whose qualified name is soap:Body, and this is null when there is
      // none.
      XmlElement body = xmlDocument.GetElementsByTagName("soap:Body")[0] as XmlElement; //Get the body element that we'll be encrypting

      // A new RijndaelManaged gives a fresh random key per message, and KeySize 256 with the
      // default 128-bit block matches the aes256-cbc method.
      RijndaelManaged rijndael = new RijndaelManaged();
      rijndael.KeySize = 256;

      // Passing false encrypts the whole element, tag included, rather than only its content.
      byte[] cipherText = e.EncryptData(body, rijndael, false);

      KeyInfoEncryptedKey keyInfoEncryptedKey = GetKeyInfoEncryptedKey(rijndael, "soap:Body", publicKey);

      d.KeyInfo = new KeyInfo();
      d.KeyInfo.AddClause(keyInfoEncryptedKey);
      d.CipherData.CipherValue = cipherText;
      // Passing false swaps the entire body element for the EncryptedData XML, not just its
      // content.
      EncryptedXml.ReplaceElement(body, d, false);
      // The AES key is cleared only after GetKeyInfoEncryptedKey has wrapped it.
      rijndael.Clear();
    }
    
    private KeyInfoEncryptedKey GetKeyInfoEncryptedKey(RijndaelManaged rijndael, string elementName, string publicKey)
    {
      RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
      rsa.FromXmlString(publicKey);
      // Passing false selects PKCS#1 v1.5 padding, which matches the rsa-1_5 method set below.
      byte[] encryptedKey = EncryptedXml.EncryptKey(rijndael.Key, rsa, false);
      EncryptedKey ek = new EncryptedKey();
      ek.CipherData = new CipherData(encryptedKey);
      ek.EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#rsa-1_5");
      DataReference dref = new DataReference();
      dref.Uri = "#" + elementName;
      ek.AddReference(dref);
      KeyInfoName keyInfoName = new KeyInfoName();
      // This name must match the AddKeyNameMapping in DecryptDocument, or the receiver cannot find
      // the RSA key.
      keyInfoName.Value = "rsaKey";
      ek.KeyInfo.AddClause(keyInfoName);
      rsa.Clear();
      return new KeyInfoEncryptedKey(ek);
    }

    internal void DecryptDocument(XmlDocument xmlDocument, string privateKey)
    {
      //Takes an XML document and an RSA private key and decrypts that using the private key.
      RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
      rsa.FromXmlString(privateKey);
      // DecryptDocument finds each EncryptedData in the document, unwraps its AES key through the
      // "rsaKey" name mapping, and replaces the element in place.
      EncryptedXml ex = new EncryptedXml(xmlDocument);
      ex.AddKeyNameMapping("rsaKey", rsa);
      ex.DecryptDocument();
      rsa.Clear();
    }
  }
}
