using System;
using System.Configuration;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.InstallationData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Encapsulates the security credentials for Fenvato service requests
    /// </summary>
    public class SecurityCredentials : ICloneable
    {
        /// <summary>
        /// The parameterless constructor falls to the default branch, so it loads B2B credentials
        /// from configuration.
        /// </summary>
        public SecurityCredentials() : this("default")
        {
        }

        /// <summary>
        /// Constructor that allows to define if B2B, MDS or ELOG credentials are needed
        /// </summary>
        public SecurityCredentials(string credentialType)
        {
            // Matching is exact and case-sensitive. Any value not listed here, null included,
            // loads B2B credentials.
            switch (credentialType)
            {
                case "None":
                    this.CredentialType = "None";
                    break;
                case "MDS":
                    this.CredentialType = "MDS";
                    LoadMerchandisingData();
                    break;
                case "ELOG":
                    // ELOG is stored as "LOG", so code that checks CredentialType must test for
                    // "LOG".
                    this.CredentialType = "LOG";
                    LoadELoggingData();
                    break;
                default:
                    // When the configuration section is missing, nothing is loaded, and Domain,
                    // UserName and Pwd stay null.
                    this.CredentialType = "B2B";
                    LoadBTwoBData();
                    break;
            }
        }

        /// <summary>
        /// Gets or set the domain for the service being accessed
        /// </summary>
        public string Domain
        {
            get;
            set;
        }

        /// <summary>
        /// physical user name or a system user nickname
        /// </summary>
        public string UserName
        {
            get;
            set;
        }
        
        /// <summary>
        /// password attached to the user name
        /// </summary>
        public string Pwd
        {
            get;
            set;
        }

        /// <summary>
        /// The BranchId to use for the current session 
        /// </summary>
        public string BranchId
        {
            get;
            set;
        }

        /// <summary>
        /// The Branch code to use for the current session 
        /// </summary>
        public string BranchCode 
        {
            get;
            set;
        }

        
        /// <summary>
        /// The agent name to use for the current session 
        /// </summary>
        public string AgentName 
        {
            get;
            set;        
        }

        public string EmulatedBranchCode
        {
            get;
            set;
        }

        /// <summary>
        /// The type of credentials
        /// </summary>
        internal string CredentialType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the fully qualified user name
        /// </summary>
        /// <returns></returns>
        public string FormatName()
        {
            // For example, Domain "ACME" with UserName "agent1" gives "ACME/agent1". A null part
            // shows as empty, giving "/agent1".
            return string.Format("{0}/{1}", this.Domain, this.UserName);
        }

        #region Private Methods

        /// <summary>
        /// Sets the domain, user name and password in the class from the app.config values
        /// </summary>
        private void LoadBTwoBData() {
            // The section is chosen by the current environment, so each environment keeps its own
            // encrypted set of settings.
            string currentEnvironment = ConfigFilesHelper.GetCurrentEnvironment();
            string sectionName = ConfigFilesHelper.GetSectionName(currentEnvironment);
            var configuration = ConfigFilesHelper.GetAppExeConfiguration();
            var applicationSettingsCollection = configuration.SectionGroups["applicationSettings"];
			if (applicationSettingsCollection != null) {
				// Only the first section whose name matches is used; the loop stops at the break.
				foreach (ClientSettingsSection currentSection in applicationSettingsCollection.Sections) {
					if (currentSection != null && currentSection.SectionInformation.Name == sectionName) {
						this.Domain = GetSettingValue(currentSection.Settings.Get("B2BPDT"));
						this.UserName = GetSettingValue(currentSection.Settings.Get("B2BUID"));
						this.Pwd = GetSettingValue(currentSection.Settings.Get("B2BPWD"));
						break;
					}
				}
			}
        }

        /// <summary>
        /// Sets the domain, user name and password in the class from the MDS app.config values
        /// </summary>
        private void LoadMerchandisingData() {
            // Same lookup as for B2B, but it reads the MDS-prefixed keys.
            string currentEnvironment = ConfigFilesHelper.GetCurrentEnvironment();
            string sectionName = ConfigFilesHelper.GetSectionName(currentEnvironment);
            var configuration = ConfigFilesHelper.GetAppExeConfiguration();
            var applicationSettingsCollection = configuration.SectionGroups["applicationSettings"];
			if (applicationSettingsCollection != null) {
				foreach (ClientSettingsSection currentSection in applicationSettingsCollection.Sections) {
					if (currentSection != null && currentSection.SectionInformation.Name == sectionName) {
						this.Domain = GetSettingValue(currentSection.Settings.Get("MDSPDT"));
						this.UserName = GetSettingValue(currentSection.Settings.Get("MDSUID"));
						this.Pwd = GetSettingValue(currentSection.Settings.Get("MDSPWD"));
						break;
					}
				}
			}
        }

		/// <summary>
		/// Sets the domain, user name and password in the class from the ELOGGING app.config values
		/// </summary>
		private void LoadELoggingData()
		{
			// Same lookup as for B2B, but it reads the ELOG-prefixed keys.
			string currentEnvironment = ConfigFilesHelper.GetCurrentEnvironment();
			string sectionName = ConfigFilesHelper.GetSectionName(currentEnvironment);
			var configuration = ConfigFilesHelper.GetAppExeConfiguration();
			var applicationSettingsCollection = configuration.SectionGroups["applicationSettings"];
			if (applicationSettingsCollection != null) {
				foreach (ClientSettingsSection currentSection in applicationSettingsCollection.Sections) {
					if (currentSection != null && currentSection.SectionInformation.Name == sectionName) {
						this.Domain = GetSettingValue(currentSection.Settings.Get("ELOGPDT"));
						this.UserName = GetSettingValue(currentSection.Settings.Get("ELOGUID"));
						this.Pwd = GetSettingValue(currentSection.Settings.Get("ELOGPWD"));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Parses the specific section node, and extracts the inner XML text.
		/// </summary>
		/// <param name="settingElement"></param>
		/// <returns></returns>
		private string GetSettingValue(System.Configuration.SettingElement settingElement){
			if (settingElement!=null&&
				settingElement.Value!=null&&
				settingElement.Value.ValueXml!=null){
				// Stored values are AES-encrypted text, decrypted with the shared helper key.
				// Whatever DecryptStringAES throws reaches the constructor.
				return EncryptionHelper.DecryptStringAES(settingElement.Value.ValueXml.InnerText, EncryptionHelper.Key);
			}
			// A missing setting gives an empty string, not null, unlike a missing section.
			return string.Empty;
		}
        #endregion

        /// <summary>
        /// Clone the object
        /// </summary>
        /// <returns>the clone</returns>
        public object Clone()
        {
            // The clone is built without loading any configuration, and it keeps the source's
            // CredentialType and all of its values.
            var clone = new SecurityCredentials("None")
            {
                CredentialType = this.CredentialType,
                BranchCode = this.BranchCode != null ? this.BranchCode.Clone() as string : null,
                UserName = this.UserName != null ? this.UserName.Clone() as string : null,
                Pwd = this.Pwd != null ? this.Pwd.Clone() as string : null,
                BranchId = this.BranchId != null ? this.BranchId.Clone() as string : null,
                AgentName = this.AgentName != null ? this.AgentName.Clone() as string : null,
                Domain = this.Domain != null ? this.Domain.Clone() as string : null,
                EmulatedBranchCode = this.EmulatedBranchCode != null ? this.EmulatedBranchCode.Clone() as string : null
            };
            return clone;
        }

    }
}
