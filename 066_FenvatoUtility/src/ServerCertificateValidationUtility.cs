/*
 * Runs caller code while a process-wide certificate validation callback is attached that relaxes
 * checks for registered base addresses. AddBaseAddress fills a static list shared by all callers.
 * CallWithCertificateValidation attaches the callback before the call and removes it in finally.
 * Other servers pass only with no SSL errors, while registered ones also accept a self-signed
 * certificate whose only chain problem is an untrusted root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Fenvato.Utility
{
	public class ServerCertificateValidationUtility
	{

		private static readonly List<Uri> BaseAddresses = new List<Uri>();


		public static T CallWithCertificateValidation<T>(Func<T> func)
		{
			var handler = new RemoteCertificateValidationCallback(ValidateServerCertificate);
			try
			{
				// The callback is a global delegate, so while attached it also applies to requests
				// made on other threads.
				ServicePointManager.ServerCertificateValidationCallback += handler;
				return func();
			}
			finally
			{
				ServicePointManager.ServerCertificateValidationCallback -= handler;
			}
		}

		public static void CallWithCertificateValidation(Action func)
		{
			CallWithCertificateValidation(() =>
			{
				func();
				// The action is wrapped in a function returning null so both overloads share one
				// attach and detach path.
				return (object)null;
			});
		}

		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain,
			SslPolicyErrors sslPolicyErrors)
		{
			ServicePoint p = null;
			// Only HttpWebRequest senders give a ServicePoint; any other sender gets the strict
			// check.
			if (sender is HttpWebRequest)
			{
				p = (sender as HttpWebRequest).ServicePoint;
			}

			if (p == null || !IsBaseAddress(p.Address))
			{
				return sslPolicyErrors == SslPolicyErrors.None;
			}

			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}

			if (sslPolicyErrors == SslPolicyErrors.RemoteCertificateChainErrors)
			{
				if (chain != null && chain.ChainStatus != null)
				{
					foreach (var status in chain.ChainStatus)
					{
						// Example: a certificate with Subject equal to Issuer and status
						// UntrustedRoot is skipped, but a RevocationStatusUnknown entry returns
						// false.
						if (certificate.Subject == certificate.Issuer &&
							status.Status == X509ChainStatusFlags.UntrustedRoot)
						{
							// Self-signed certificates with an untrusted root are valid. 
							continue;
						}
						else
						{
							if (status.Status != X509ChainStatusFlags.NoError)
							{
								// If there are any other errors in the certificate chain, the certificate is invalid,
								// so the method returns false.
								return false;
							}
						}
					}
				}

				// When processing reaches this line, the only errors in the certificate chain are 
				// untrusted root errors for self-signed certificates, so return true.
				return true;
			}

			// Name mismatch or an unavailable certificate, alone or combined with chain errors, is
			// rejected.
			return false;
		}


		public static void AddBaseAddress(string baseAddress)
		{
			var newUri = new Uri(baseAddress);
			if (!BaseAddresses.Contains(newUri))
			{
				BaseAddresses.Add(newUri);
			}
		}

		private static bool IsBaseAddress(Uri address)
		{
			return BaseAddresses.Any(ba => ba.IsBaseOf(address));

		}
	}
}
