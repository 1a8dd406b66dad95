/*
 * Decides at startup whether a client application may run, using activation data kept encrypted
 * under the current user's registry key for that application. ProcessActivation fills an
 * ActivationDetails instance that later steps read and may replace. With no stored Id it goes to
 * the trial check or straight to activation; otherwise CheckRegistration verifies the stored
 * signature, version and expiry. Activate and Reactivate collect details through ActivationForm,
 * call the activation web service and write the returned Id and signature back through
 * StoreInRegistry.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace Fenvato.Activation.Client
{
	/// <summary>
	/// Carries the caller's arguments, the user's form input and the values read back from the
	/// registry; the current instance is held in Activation.activationDetails.
	/// </summary>
	internal class ActivationDetails
	{
		public int Id { get; set; }
		public string Signature { get; set; }
		public string ApplicationName { get; set; }
		public Version ApplicationVersion { get; set; }
		public String RegistryVersionString { get; set; }

		/// <summary>
		/// Parses RegistryVersionString on each read; null, empty or malformed text yields null
		/// instead of throwing, e.g. "1.2" gives 1.2 while "abc" gives null.
		/// </summary>
		public Version RegistryVersion
		{
			get 
			{
				try
				{
					return new Version(RegistryVersionString);
				}
				catch
				{
					return null;
				}
			}
		}

		public string TerminalId { get; set; }
		public string Pcc { get; set; }
		public string CompanyName { get; set; }
		public string Email { get; set; }
		public DateTime FirstRunDate { get; set; }
		public DateTime ExpiryDate { get; set; }
		public Version FocalPointVersion { get; set; }
		public string OperatingSystem { get; set; }
		/// <summary>
		/// Entropy passed to ProtectedData in EncryptString and DecryptString; because it includes
		/// ApplicationName, data written under one application name does not unprotect under
		/// another.
		/// </summary>
		internal string SaltValue { get { return "3141" + ApplicationName + "5926"; } }
		/// <summary>
		/// Full key path in the form Registry.GetValue and SetValue accept, since
		/// Registry.CurrentUser.ToString() yields the hive name, e.g.
		/// "HKEY_CURRENT_USER\Software\Fenvato\Scripts\MyApp".
		/// </summary>
		internal string RegistryPath { get { return Registry.CurrentUser.ToString() + "\\Software\\Fenvato\\Scripts\\" + ApplicationName; } }
	}

	public class Activation
	{
		#region Member variables

		/// <summary>
		/// Trial length in days; DaysSinceFirstRun returns trialPeriod + 1 on a read failure so
		/// that case counts as expired.
		/// </summary>
		private const int trialPeriod = 10;
		private ActivationDetails activationDetails;

		#endregion

		#region Constructors
		/// <summary>
		/// Defaults to showing dialogs and reporting failure when activation fails.
		/// </summary>
		public Activation() : this(true, true) {}
		private bool showDialog = true;
		private bool closeAppIfActivationFails = true;
		/// <summary>
		/// Leaves closeAppIfActivationFails at its field default of true and skips the startup
		/// tracing done by the two-argument constructor.
		/// </summary>
		public Activation(bool showDialog)
		{
			this.showDialog = showDialog;
		}

		public Activation(bool showDialog, bool closeAppIfActivationFails)
		{
			this.showDialog = showDialog;
			this.closeAppIfActivationFails = closeAppIfActivationFails;

			Tracing.LogInformation(String.Empty);
			Tracing.LogInformation("ACTIVATION CLIENT INITIALIZED - " + GetTimeStamp());
			Tracing.LogInformation("ShowDialog: " + this.showDialog.ToString());
			Tracing.LogInformation("CloseAppIfActivationFails: " + this.closeAppIfActivationFails.ToString());
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Passes DateTime.MaxValue as the expiry that a new activation sends and stores.
		/// </summary>
		public bool ProcessActivation(string applicationName, Version applicationVersion, string terminalId, string pcc, Version focalpointVersion, string operatingSystem)
		{
			return ProcessActivation(applicationName, applicationVersion, terminalId, pcc, focalpointVersion, operatingSystem, DateTime.MaxValue);
		}

		/// <summary>
		/// Returns true when the application may continue. A fresh ActivationDetails replaces any
		/// from an earlier call, and the ToString calls on both versions mean they must not be
		/// null.
		/// </summary>
		public bool ProcessActivation(string applicationName, Version applicationVersion, string terminalId, string pcc, Version focalpointVersion, string operatingSystem, DateTime expiryDate)
		{
			activationDetails = new ActivationDetails();
			activationDetails.ApplicationName = applicationName;
			activationDetails.ApplicationVersion = applicationVersion;
			activationDetails.TerminalId = terminalId;
			activationDetails.Pcc = pcc;
			activationDetails.ExpiryDate = expiryDate;
			activationDetails.FocalPointVersion = focalpointVersion;
			activationDetails.OperatingSystem = operatingSystem;

			Tracing.LogInformation("ACTIVATION REQUEST - " + GetTimeStamp());
			Tracing.LogInformation("Application Name: " + applicationName);
			Tracing.LogInformation("Application Version: " + applicationVersion.ToString());
			Tracing.LogInformation("Terminal ID: " + terminalId);
			Tracing.LogInformation("PCC: " + pcc);
			Tracing.LogInformation("ExpiryDate: " + expiryDate.ToShortDateString());
			Tracing.LogInformation("FocalpointVersion: " + focalpointVersion.ToString());
			Tracing.LogInformation("Operating System: " + operatingSystem);

			// An empty decrypted Id means no activation is stored, which also covers a value that
			// is missing, not valid Base64 or not unprotectable, since the helper returns the
			// given default on any failure.
			if (GetDecryptedStringFromRegistry(string.Empty, "Id") == String.Empty)
			{
				// Without dialogs there is no trial prompt, so activation is attempted at once
				// using the details already supplied, without showing the form.
				if (showDialog)
				{
					return CheckTrialPeriod();
				}
				else
				{
					return Activate();
				}
			}
			else
			{
				return CheckRegistration();
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns false only when the trial is over and the user declines or activation fails;
		/// during the trial it returns true whatever the user picks or Activate returns. E.g. 3
		/// days since first run shows 7 days left.
		/// </summary>
		private bool CheckTrialPeriod()
		{
			Tracing.LogInformation("CHECKING TRIAL PERIOD - " + GetTimeStamp());
			int days = DaysSinceFirstRun();
			Tracing.LogInformation("Days since first run: " + days.ToString());
			DialogResult result;

			// Day 10 itself still counts as inside the trial, since only values greater than
			// trialPeriod expire it.
			if (days > trialPeriod)
			{
				Tracing.LogInformation("Trial period has expired");
				result = MessageBox.Show("Your trial period has expired. Do you want to register the application? If you click No, the application will be closed.", activationDetails.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (result == DialogResult.Yes)
				{
					return Activate();
				}
				else
				{
					Tracing.LogInformation("ACTIVATION DECLINED BY USER - " + GetTimeStamp());
					return false;
				}
			}
			else
			{
				// DaysSinceFirstRun is called again here; on a first run the earlier call has
				// already written the date, so this call reads it back.
				int daysRemaining = (trialPeriod - DaysSinceFirstRun());
				result = MessageBox.Show("You have " + daysRemaining.ToString() + " days left of your trial. Do you want to register the application at this time?", 
					activationDetails.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					
				Tracing.LogInformation("Days remaining in trial period: " + daysRemaining.ToString());

				if (result == DialogResult.Yes)
				{
					Activate();
				}
				else
				{
					Tracing.LogInformation("ACTIVATION DECLINED BY USER - " + GetTimeStamp());
				}

				return true;
			}
		}

		/// <summary>
		/// The stored data must load and its signature must match before the version is compared,
		/// and the expiry check comes last. The signature is checked against the name, stored
		/// version, Id and expiry read back from the registry.
		/// </summary>
		private bool CheckRegistration()
		{
			Tracing.LogInformation("CHECKING ACTIVATION - " + GetTimeStamp());
			DataSigning signing = new DataSigning();
			// Overwrites Id, Signature, RegistryVersionString, CompanyName, Email and ExpiryDate
			// with stored values; its result is tested only after the signature check has run.
			bool registryLoad = LoadFromRegistry();

			bool signatureVerification = signing.CheckSignature(activationDetails.ApplicationName, activationDetails.RegistryVersion, 
				activationDetails.Id, activationDetails.ExpiryDate, activationDetails.Signature);

			if (!signatureVerification || !registryLoad)
			{
				Tracing.LogInformation("Signature mismatch or registration data invalid - activation will be attempted");
				if (showDialog)
				{
					MessageBox.Show("The registration data stored on this computer is not what was expected by the application. Please activate the application again.", 
						activationDetails.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return Activate();
			}

			if (activationDetails.ApplicationVersion.ToString() != activationDetails.RegistryVersionString)
			{
				Tracing.LogInformation("Newer version detected - reactivation will be attempted");
				if (showDialog)
				{
					MessageBox.Show("You have installed a newer version. You need to re-register. Please click Register in the following dialog box.", 
						activationDetails.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return Reactivate();
			}

			// ExpiryDate here is the stored value, and this message is shown whatever showDialog
			// is set to.
			if (activationDetails.ExpiryDate < DateTime.Now)
			{
				Tracing.LogInformation("Trial period has expired");
				MessageBox.Show("Your registration period has expired. This application will now close.", 
					activationDetails.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			Tracing.LogInformation("ACTIVATION VALIDATED - " + GetTimeStamp());
			return true;
		}

		/// <summary>
		/// Sends the current and stored versions with the existing Id and signature, then stores
		/// the Id and signature returned. A cancelled form returns false; an exception from the
		/// service call returns the inverse of closeAppIfActivationFails.
		/// </summary>
		private bool Reactivate()
		{
			Tracing.LogInformation("REACTIVATION ATTEMPT - " + GetTimeStamp());

			if (GetActivationDetails())
			{
				try
				{
					Fenvato.Activation.Client.ActivationService.ActivationServiceV2 webServiceProxy = new Fenvato.Activation.Client.ActivationService.ActivationServiceV2();
					Fenvato.Activation.Client.ActivationService.ActivationData data = webServiceProxy.UpdateActivationData(activationDetails.Id, 
						activationDetails.Signature,
						activationDetails.ApplicationName, 
						activationDetails.ApplicationVersion.ToString(), 
						activationDetails.RegistryVersionString,
						activationDetails.TerminalId,
						activationDetails.Pcc, 
						activationDetails.CompanyName, 
						activationDetails.Email,
						activationDetails.ExpiryDate,
						activationDetails.FocalPointVersion.ToString(),
						activationDetails.OperatingSystem);

					StoreInRegistry(data.Signature, data.Id);

					Tracing.LogInformation("REACTIVATION COMPLETE - " + GetTimeStamp());

					if (showDialog)
					{
						MessageBox.Show("Thank you for re-registering " + activationDetails.ApplicationName, "Re-registration Complete");
					}

					return true;
				}
				catch (Exception ex)
				{
					// A null inner exception concatenates as empty text.
					Tracing.LogError("Reactivate", ex.Message + ex.InnerException + ex.StackTrace);
					MessageBox.Show("Registration could not be completed. Please check your connection to the internet.", 
						activationDetails.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					if (closeAppIfActivationFails)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			else
			{
				Tracing.LogInformation("REACTIVATION DECLINED BY USER - " + GetTimeStamp());
				return false;
			}
		}

		/// <summary>
		/// Same flow as Reactivate but calls ActivateProduct, which needs no existing Id or
		/// signature; the ExpiryDate in activationDetails, not a value from the service, is what
		/// StoreInRegistry writes.
		/// </summary>
		private bool Activate()
		{
			Tracing.LogInformation("ACTIVATION ATTEMPT - " + GetTimeStamp());

			if (GetActivationDetails())
			{
				try
				{
					Fenvato.Activation.Client.ActivationService.ActivationServiceV2 webServiceProxy = new Fenvato.Activation.Client.ActivationService.ActivationServiceV2();
					Fenvato.Activation.Client.ActivationService.ActivationData data = webServiceProxy.ActivateProduct(
						activationDetails.ApplicationName, activationDetails.ApplicationVersion.ToString(), 
						activationDetails.TerminalId, activationDetails.Pcc, activationDetails.CompanyName, 
						activationDetails.Email, activationDetails.ExpiryDate, 
						activationDetails.FocalPointVersion.ToString(), activationDetails.OperatingSystem);

					StoreInRegistry(data.Signature, data.Id);

					Tracing.LogInformation("REGISTRATION COMPLETE - " + GetTimeStamp());

					if (showDialog)
					{
						MessageBox.Show("Thank you for registering " + activationDetails.ApplicationName, "Registration Complete");
					}

					return true;
				}
				catch (Exception ex)
				{
					Tracing.LogError("Activate", ex.Message + ex.InnerException + ex.StackTrace);
					MessageBox.Show("The registration could not be completed. Please check your connection to the internet.", 
						activationDetails.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

					if (closeAppIfActivationFails)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Hands the current details to ActivationForm and shows it modally only in dialog mode;
		/// the form's details replace activationDetails on OK, and also whenever dialogs are off,
		/// where the form is never shown.
		/// </summary>
		private bool GetActivationDetails()
		{
			ActivationForm activationForm = new ActivationForm();
			activationForm.ActivationDetails = activationDetails;

			if (showDialog)
			{
				activationForm.ShowDialog();
			}

			if (activationForm.DialogResult == DialogResult.OK || !showDialog)
			{
				activationDetails = activationForm.ActivationDetails;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the first-run date kept encrypted under the "Version" value and returns whole
		/// elapsed days, so 10 days and 23 hours gives 10.
		/// </summary>
		private int DaysSinceFirstRun()
		{
			DateTime firstRun;

			try
			{
				firstRun = GetDecryptedDateFromRegistry("Version", DateTime.MinValue);
			}
			catch
			{
				return trialPeriod + 1;
			}

			if (firstRun == DateTime.MinValue)
			{
				//no date found, assume first run
				Registry.SetValue(activationDetails.RegistryPath, "Version", EncryptDate(DateTime.Now));
				return 0;
			}

			// TimeSpan.Days truncates toward zero, so a stored date in the future yields zero or a
			// negative count.
			return new TimeSpan(DateTime.Now.Ticks - firstRun.Ticks).Days;
		}

		/// <summary>
		/// Writes Id, signature, company name, email and expiry encrypted, and the application
		/// version as plain text so CheckRegistration can compare it and RegistryVersion can parse
		/// it. Failures are only logged, so Activate and Reactivate still return true.
		/// </summary>
		private void StoreInRegistry(string signature, int id)
		{
			try
			{
				Tracing.LogInformation("REGISTRY DATA STORE ATTEMPT:");
				Tracing.LogInformation("ID: " + id.ToString());
				Tracing.LogInformation("Signature: " + signature);
				Tracing.LogInformation("Version: " + activationDetails.ApplicationVersion.ToString());
				Tracing.LogInformation("Detail 1: " + activationDetails.CompanyName);
				Tracing.LogInformation("Detail 2: " + activationDetails.Email);
				Tracing.LogInformation("Expiry date: " + activationDetails.ExpiryDate);
				
				Registry.SetValue(activationDetails.RegistryPath, "Id", EncryptString(id.ToString()));
				Registry.SetValue(activationDetails.RegistryPath, "Signature", EncryptString(signature));
				Registry.SetValue(activationDetails.RegistryPath, "Version", activationDetails.ApplicationVersion.ToString());
				Registry.SetValue(activationDetails.RegistryPath, "Detail1", EncryptString(activationDetails.CompanyName));
				Registry.SetValue(activationDetails.RegistryPath, "Detail2", EncryptString(activationDetails.Email));
				Registry.SetValue(activationDetails.RegistryPath, "Expiry", EncryptDate(activationDetails.ExpiryDate));
			}
			catch (Exception ex)
			{
				Tracing.LogError("StoreInRegistry", ex.Message);
			}
		}

		/// <summary>
		/// The string and date helpers handle their own errors, so missing values load as "0",
		/// empty text or DateTime.MinValue; the catch takes exceptions such as int.Parse rejecting
		/// a non-numeric Id.
		/// </summary>
		private bool LoadFromRegistry()
		{
			try
			{
				activationDetails.Id = int.Parse(GetDecryptedStringFromRegistry("0", "Id"));
				activationDetails.Signature = GetDecryptedStringFromRegistry("", "Signature");
				// Version is read without decryption; Registry.GetValue returns the empty default
				// when the value is absent and null when the key itself is missing.
				activationDetails.RegistryVersionString = Registry.GetValue(activationDetails.RegistryPath, "Version", string.Empty) as string;
				activationDetails.CompanyName = GetDecryptedStringFromRegistry("", "Detail1");
				activationDetails.Email = GetDecryptedStringFromRegistry("", "Detail2");
				activationDetails.ExpiryDate = GetDecryptedDateFromRegistry("Expiry", DateTime.MinValue);

				Tracing.LogInformation("DATA RETRIEVED FROM REGISTRY:");
				Tracing.LogInformation("ID: " + activationDetails.Id.ToString());
				Tracing.LogInformation("Signature: " + activationDetails.Signature);
				Tracing.LogInformation("Registry version string: " + activationDetails.RegistryVersionString);
				Tracing.LogInformation("Company name: " + activationDetails.CompanyName);
				Tracing.LogInformation("Expiry date: " + activationDetails.ExpiryDate);

				return true;
			}
			catch (Exception ex)
			{
				Tracing.LogError("LoadFromRegistry", ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Returns originalValue when the value is missing, empty, not a string, not valid Base64
		/// or not unprotectable for the current user with this salt.
		/// </summary>
		private string GetDecryptedStringFromRegistry(string originalValue, string registryKey)
		{
			try
			{
				string valueFromRegistry = DecryptString(Registry.GetValue(activationDetails.RegistryPath, registryKey, string.Empty) as string);

				if (valueFromRegistry == string.Empty)
				{
					return originalValue;
				}

				return valueFromRegistry;
			}
			catch
			{
				return originalValue;
			}
		}

		/// <summary>
		/// Stored dates are encrypted tick counts; text that decrypts but is not a number also
		/// falls back to nullValue.
		/// </summary>
		private DateTime GetDecryptedDateFromRegistry(string registryKey, DateTime nullValue)
		{
			try
			{
				string valueFromRegistry = DecryptString(Registry.GetValue(activationDetails.RegistryPath, registryKey, string.Empty) as string);

				if (valueFromRegistry == string.Empty)
				{
					return nullValue;
				}

				return new DateTime(long.Parse(valueFromRegistry));
			}
			catch
			{
				return nullValue;
			}
		}

		/// <summary>
		/// Stores ticks rather than formatted text, so GetDecryptedDateFromRegistry restores the
		/// exact value regardless of culture.
		/// </summary>
		private string EncryptDate(DateTime date)
		{
			return EncryptString(date.Ticks.ToString());
		}

		/// <summary>
		/// Null becomes empty text, which later reads back as missing. Other text is encoded as
		/// UTF-16, protected for the current Windows user and Base64-encoded for storage as a
		/// string.
		/// </summary>
		private string EncryptString(string value)
		{
			if (value == null)
			{
				return "";
			}
			byte[] bytes = Encoding.Unicode.GetBytes(value);
			byte[] saltValue = Encoding.Unicode.GetBytes(activationDetails.SaltValue);
			byte[] protectedValue = ProtectedData.Protect(bytes, saltValue, DataProtectionScope.CurrentUser);

			return Convert.ToBase64String(protectedValue);
		}

		/// <summary>
		/// Throws FormatException for invalid Base64 and CryptographicException when unprotection
		/// fails, e.g. under another user or another ApplicationName; both callers catch these.
		/// </summary>
		private string DecryptString(string encryptedValue)
		{
			if (encryptedValue == string.Empty || encryptedValue == null)
			{
				return string.Empty;
			}

			byte[] encryptedBytes = Convert.FromBase64String(encryptedValue);
			byte[] saltValue = Encoding.Unicode.GetBytes(activationDetails.SaltValue);
			byte[] unprotectedValue = ProtectedData.Unprotect(encryptedBytes, saltValue, DataProtectionScope.CurrentUser);

			return Encoding.Unicode.GetString(unprotectedValue);
		}

		/// <summary>
		/// The date and time parts come from two separate DateTime.Now reads.
		/// </summary>
		private string GetTimeStamp()
		{
			DateTime timestampDate = DateTime.Now;
			return timestampDate.ToLongDateString() + " " + DateTime.Now.ToLongTimeString();
		}

		#endregion

	}
}
