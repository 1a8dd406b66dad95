namespace Fenvato.Marketplace.Manifest.Actions {
    #region Using Directives

    using System;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// The SmartPoint folder delete manifest reader.
    /// </summary>
    public class SmartpointFolderDeleteReader : IManifestActionReader {

        #region Methods

        /// <summary>
        /// The read node.
        /// </summary>
        /// <param name="actionNode">
        /// The action node.
        /// </param>
        /// <returns>
        /// The SmartpointFolderDelete Manifest Action.
        /// </returns>
        public IManifestAction ReadNode(XElement actionNode) {
            // Attribute names match case-sensitively, so only "FolderPath" is read. If it is
            // missing, reading Value throws. The path is not checked here.
            return new SmartpointFolderDelete {
                                                  FolderPath = actionNode.Attribute("FolderPath").Value
                                              };
        }

        #endregion
    }
}
