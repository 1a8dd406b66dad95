namespace Fenvato.Marketplace.Manifest.Actions {
    #region Using Directives

    using System;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// The create folder manifest reader.
    /// </summary>
    public class CreateFolderReader : IManifestActionReader {

        #region Methods

        /// <summary>
        /// The read node.
        /// </summary>
        /// <param name="actionNode">
        /// The action node.
        /// </param>
        /// <returns>
        /// The CreateFolder Manifest Action.
        /// </returns>
        public IManifestAction ReadNode(XElement actionNode) {
            // A missing FolderDestinationPath attribute makes Attribute return null, so reading
            // Value throws. An empty attribute is passed on as an empty path.
            return new CreateFolder {
                FolderDestinationPath =
                    actionNode.Attribute("FolderDestinationPath").Value
            };
        }

        #endregion
    }
}
