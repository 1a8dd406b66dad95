using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Fenvato.Marketplace.Common
{
	#region LicenseRepository

	public partial class LicenseRepository
	{
		#region Private Data Members

		private RegistryKey root;
		#endregion

		#region Constructor

		/// <summary>
		/// Creates a repository on top of an already opened registry key.
		/// </summary>
		public LicenseRepository(RegistryKey root)
		{
			this.root = root;
		}


		/// <summary>
		/// Creates a repository for a platform. Plugins pass 1, the UD passes 2,
		/// mobile passes 3 and stand-alone applications pass 4. This value
		/// tells the repository where to look for the registry key path
		/// of the license.
		/// </summary>
		/// <param name="platform">The id of the platform</param>
		/// <param name="useHKLM">true to use HKLM, false to use HKCU</param>
		public LicenseRepository(int platform, bool useHKLM)
		{
			string registryKey = string.Empty;
			switch (platform)
			{
				case 1:
					registryKey = Properties.Settings.Default.PluginsLicenseRegistryPath;
					break;
				case 2:
					registryKey = Properties.Settings.Default.UDLicenseRegistryPath;
					break;
				case 3:
					registryKey = Properties.Settings.Default.MobileLicenseRegistryPath;
					break;
				case 4:
					registryKey = Properties.Settings.Default.StandAloneLicenseRegistryPath;
					break;
			}

			RegistryKey rootKey = useHKLM ? Registry.LocalMachine : Registry.CurrentUser;
			root = rootKey.OpenSubKey(registryKey, true);
			if (root == null)
			{
				root = rootKey.CreateSubKey(registryKey);
			}
		}



		/// <summary>
		/// A constructor used by the installer to save the 
		/// serial number in the plugins license path under HKLM.
		/// </summary>
		/// <param name="fromInstallator">true when called from the installer.</param>
		public LicenseRepository(bool fromInstallator)
		{
			if (fromInstallator)
			{
				RegistryKey HKLM = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
				root = HKLM.CreateSubKey(Properties.Settings.Default.PluginsLicenseRegistryPath);

				if (root == null)
				{
					root = HKLM.CreateSubKey(Properties.Settings.Default.PluginsLicenseRegistryPath);
				}
			}
		}

		/// <summary>
		/// Creates a repository for a platform under HKCU. 
		/// </summary>
		/// <param name="platform"></param>
		public LicenseRepository(int platform) : this(platform, false) { }

		/// <summary>
		/// original constructor.
		/// </summary>
		/// <param name="rootKeyName"></param>
		public LicenseRepository(string rootKeyName) : this(rootKeyName, false) { }

		/// <summary>
		/// Used for the integration tests. 
		/// </summary>
		/// <param name="rootKeyName"></param>
		/// <param name="useHKLM"></param>
		public LicenseRepository(string rootKeyName, bool useHKLM)
		{
			RegistryKey rootregistry = useHKLM ? Registry.LocalMachine : Registry.CurrentUser;
			root = rootregistry.OpenSubKey(rootKeyName, true);
			if (root == null)
			{
				root = rootregistry.CreateSubKey(rootKeyName);
			}
		}


		#endregion

		#region IRepository Members

		public void Save(License license)
		{
			// Each license lives under a subkey named by its Guid in "D" form, so Save, Load and
			// Delete must all use the same format.
			RegistryKey key = root.OpenSubKey(license.Guid.ToString("D"), true);

			if (key == null)
			{
				key = root.CreateSubKey(license.Guid.ToString("D"));
			}
			else
			{
				// An existing key is emptied first so that values the new license no longer
				// carries do not survive and get loaded back into it.
				foreach (string keyName in key.GetValueNames())
				{
					key.DeleteValue(keyName);
				}

			}

			WriteLicense(license, key);
			// The signature is written after the other values and kept apart from them; Load skips
			// it when filling fields and reads it separately.
			key.SetValue("signature", license.Signature);
		}

		public License Load(Guid guid)
		{
			// Opened read-only because Load only reads; a missing subkey means no such license and
			// yields null.
			RegistryKey key = root.OpenSubKey(guid.ToString("D"));
			if (key == null)
				return null;
			return Load(key);
		}

		public void Delete(Guid guid)
		{
			// Deletion goes through Load so that an unknown Guid returns quietly instead of
			// touching the registry.
			License license = Load(guid);
			if (license == null)
				return;
			RegistryKey key = root.OpenSubKey(license.Guid.ToString("D"), true);
			if (key != null)
			{
				DeleteLicense(license, key);
			}
		}

		#endregion

		#region Private Member functions

		/// <summary>
		/// Loads the license by registry key.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		private License Load(RegistryKey key)
		{
			License license = new License();
			try
			{
				foreach (string keyName in key.GetValueNames())
				{
					// The comparison ignores case, so a value named "Signature" is also kept out
					// of the license fields.
					if (!keyName.Equals("signature", StringComparison.InvariantCultureIgnoreCase))
					{
						// A value that is not a string is passed on as null, and a missing one as
						// an empty string.
						license.SetValueByKey(keyName, key.GetValue(keyName, string.Empty) as string);
					}
				}

				// The Guid is taken from the key name rather than from any stored value, so it
				// always matches where the license sits.
				license.Guid = GetGuidFromRegKey(key.Name);
				string signature = key.GetValue("signature", string.Empty) as string;
				license.Signature = signature;
			}
			catch (Exception)
			{
				license.Signature = null;
			}

			return license;
		}

		private void WriteLicense(License license, RegistryKey key)
		{
			foreach (string regKey in license.RegistryKeys)
			{
				key.SetValue(regKey, license.GetValueByKey(regKey));
			}
		}

		private void DeleteLicense(License license, RegistryKey key)
		{
			// Guid.ToString() with no argument gives the same "D" form Save used to name the key.
			root.DeleteSubKeyTree(license.Guid.ToString());
		}

		#endregion

		#region IRepository Members

		/// <summary>
		/// get all license in the Container for a specific platform that a repository can access.
		/// </summary>
		/// <returns>a Collection of license</returns>
		public IEnumerable<License> ReadAllLicenses()
		{
			// Every subkey is loaded as a license, including keys whose names are not Guids; those
			// get Guid.Empty.
			foreach (string key in root.GetSubKeyNames())
			{
				RegistryKey current = root.OpenSubKey(key);
				License license = Load(current);
				yield return license;
			}
		}



		/// <summary>
		/// given a full regisry path, return the guid that is embedded inside the path.
		/// </summary>
		/// <param name="regPath">String representation of an entire registry path that has a guid
		/// at the end of it.</param>
		/// <returns>the guid located at the end of the registry path</returns>
		private Guid GetGuidFromRegKey(string regPath)
		{
			// For example, a key name ending in "\\Plugins\\" followed by a Guid splits so that
			// the Guid is the last piece.
			string[] pieces = System.Text.RegularExpressions.Regex.Split(regPath, @"\\");
			int lastIndex = pieces.Length;
			string guidStr = pieces[lastIndex - 1];
			try
			{
				Guid g = new Guid(guidStr);
				return g;
			}
			catch (FormatException)
			{
				return Guid.Empty;
			}

		}

		#endregion

		/// <summary>
		/// Given a platform id, returns a string containing the
		/// appropriate registry key path. 
		/// </summary>
		/// <param name="platform">The id for the platform. </param>
		/// <returns>valid registry path or an empty string if passing in a platform that cannot be identified</returns>
		public static string GetRegistryPathByPlatform(int platform)
		{
			// A platform outside 1 to 4 leaves this empty.
			string registryKey = string.Empty;
			switch (platform)
			{
				case 1:
					registryKey = "Software\\Fenvato\\Smartpoint\\Plugins";
					break;
				case 2:
					registryKey = "SOFTWARE\\Fenvato\\UniversalDesktop";
					break;
				case 3:
					registryKey = "SOFTWARE\\Fenvato\\Mobile";
					break;
				case 4:
					registryKey = "SOFTWARE\\Fenvato\\Applications";
					break;
			}

			return registryKey;
		}

	}
	#endregion
}
