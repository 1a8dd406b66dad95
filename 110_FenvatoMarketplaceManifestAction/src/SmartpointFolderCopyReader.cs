namespace Fenvato.Marketplace.Manifest.Actions {
    #region Using Directives

    using System;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// The SmartPoint folder copy manifest reader.
    /// </summary>
    public class SmartpointFolderCopyReader : IManifestActionReader {

        #region Methods

        /// <summary>
        /// The read node.
        /// </summary>
        /// <param name="actionNode">
        /// The action node.
        /// </param>
        /// <returns>
        /// The SmartpointFolderCopy Manifest Action.
        /// </returns>
        public IManifestAction ReadNode(XElement actionNode) {
            // All three attributes are required, and a missing one throws. CopySubDirs must be
            // "true" or "false" in any case. Values like "1" or "yes" make Convert.ToBoolean throw
            // FormatException.
            return new SmartpointFolderCopy {
                FolderOriginPath = actionNode.Attribute("FolderOriginPath").Value,
                FolderDestinationPath = actionNode.Attribute("FolderDestinationPath").Value,
                CopySubDirs = Convert.ToBoolean(actionNode.Attribute("CopySubDirs").Value)
            };
        }

        #endregion
    }
}
