using System;
using System.Configuration;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Fenvato.Activation.Client
{
	/// <summary>
	/// Checks the signature the activation service gave for a registration. The service signs the
	/// application name, the registered version, the registration Id and the expiry date with its
	/// private key; only its public key (the ActivationPublicKey setting, an RSA key in XML form)
	/// verifies it. Without that key no signature verifies.
	/// </summary>
	internal class DataSigning
	{
		public bool CheckSignature(string applicationName, Version version, int id, DateTime expiryDate, string signature)
		{
			string publicKey = ConfigurationManager.AppSettings["ActivationPublicKey"];
			if (string.IsNullOrEmpty(publicKey) || string.IsNullOrEmpty(signature) || version == null)
				return false;

			string data = string.Join("|", applicationName, version.ToString(), id.ToString(CultureInfo.InvariantCulture),
				expiryDate.Ticks.ToString(CultureInfo.InvariantCulture));
			try
			{
				using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(publicKey);
					return rsa.VerifyData(Encoding.UTF8.GetBytes(data), new SHA1CryptoServiceProvider(), Convert.FromBase64String(signature));
				}
			}
			catch (Exception ex)
			{
				Tracing.LogError("CheckSignature", ex.Message);
				return false;
			}
		}
	}
}
