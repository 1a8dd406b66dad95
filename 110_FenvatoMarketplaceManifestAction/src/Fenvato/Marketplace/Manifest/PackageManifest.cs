/*
 * Keeps a package's metadata and the ordered list of install actions it runs. The constructors
 * seed the list from an optional MSI or EXE name. A name that passes ValidateMSIName adds one
 * starting action: InstallMsi, or SmartpointMsiExecute when the two-argument constructor is asked
 * for a full update. Once a name is set, AddAction accepts only SmartpointMsiExecute, and adding
 * one clears every earlier action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Marketplace.Manifest.Actions;

namespace Fenvato.Marketplace.Manifest
{
    public class PackageManifest
    {
        #region Fields

        /// <summary>
        /// Set only by a constructor, and its presence alone drives UseMsi, so a name that
        /// ValidateMSIName rejects still counts as using an MSI.
        /// </summary>
        private readonly string msiName;

        private readonly List<IManifestAction> actions;

        #endregion

        #region Properties

        public Guid Id { get; set; }

        public string Name { get; set; }

        public Version Version { get; set; }

        public float SchemaVersion { get; set; }

        public bool UseMsi
        {
            get
            {
                return !String.IsNullOrEmpty(msiName);
            }
        }

        public bool IsSmartpointApp { get; set; }

        public bool RequiresUserAgreement { get; set; }
        public bool IsSilent { get; set; }
        public Guid UpdateGuid { get; set; }
        public Version UpdaterVersion { get; set; }
        public Guid OrganisationId { get; set; }
        public string OrganisationName { get; set; }

        /// <summary>
        /// Gets the actions associated to this manifest
        /// </summary>
        public IEnumerable<IManifestAction> Actions
        {
            get
            {
                return actions;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Passes null, so the list starts empty and UseMsi is false, which leaves AddAction free
        /// to add any action.
        /// </summary>
        public PackageManifest()
            : this(null)
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance can be undone
        /// </summary>
        /// <value><c>true</c> if this instance can be undone; otherwise, <c>false</c>.</value>
        public bool CanBeUndone
        {
            // All over an empty list yields true, so a manifest with no actions reports that it
            // can be undone.
            get { return actions.All(a => a.CanBeUndone); }
        }

        public PackageManifest(string msiName)
        {
            this.msiName = msiName;

            actions = new List<IManifestAction>();

            // A null, empty or rejected name leaves the list empty; an accepted name makes
            // InstallMsi the first action.
            if (!String.IsNullOrEmpty(msiName) && ValidateMSIName(msiName))
            {
                actions.Add(new InstallMsi(msiName));
            }
        }

        /// <summary>
        /// MSI execute action for updating core of smartpoint
        /// </summary>
        /// <param name="msiName">Name of the msi file to be installed</param>
        /// <param name="isFullSmartpointUpdate">Parameter for selecting the appropriate overridden execute action depending on the invoker</param>
        public PackageManifest(string msiName, bool isFullSmartpointUpdate)
        {
            this.msiName = msiName;

            actions = new List<IManifestAction>();

            if (!String.IsNullOrEmpty(msiName) && ValidateMSIName(msiName))
            {
                // Picks SmartpointMsiExecute for a full update, otherwise the same InstallMsi that
                // the one-argument constructor adds.
                if (isFullSmartpointUpdate)
                {
                    actions.Add(new SmartpointMsiExecute(msiName));
                }
                else
                {
                    actions.Add(new InstallMsi(msiName));
                }
            }
        }
        #endregion


        #region Methods

        public void AddAction(IManifestAction manifestAction)
        {         
            // With a name set, anything other than exactly SmartpointMsiExecute throws; the exact
            // GetType comparison refuses subclasses too.
            if(UseMsi && manifestAction.GetType() != typeof(SmartpointMsiExecute))
            {
                if (manifestAction.GetType() != typeof(SmartpointMsiExecute))
                {
                    throw new InvalidOperationException("Custom Plugin manifest uses a MSI. No further actions allowed");
                }
            }

            // Clearing drops whatever the constructor or earlier calls added, such as a seeded
            // InstallMsi, so the list ends with this single action.
            if(manifestAction.GetType() == typeof(SmartpointMsiExecute))
            {
                actions.Clear();
            }            

            actions.Add(manifestAction);
        }

        private bool ValidateMSIName(string msiName)
        {
            // Both patterns ignore case and match at the end of the name, so "Setup.MSI" and
            // "tool.exe" pass while "notes.txt" fails.
            var msiRegex = new Regex(@"([0-9A-Za-z]|\.|-|\s|_)*.msi$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

            var exeRegex = new Regex(@"([0-9A-Za-z]|\.|-|\s|_)*.exe$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            
            return msiRegex.IsMatch(msiName) || exeRegex.IsMatch(msiName);
        }


        #endregion
    }
}
