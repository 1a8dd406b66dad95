namespace Fenvato.Marketplace.Manifest.Actions {
    #region Using Directives

    using System;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// The SmartPoint File Replace or Create manifest reader.
    /// </summary>
    public class SmartpointFileReplaceOrCreateReader : IManifestActionReader {

        #region Methods

        /// <summary>
        /// The read node.
        /// </summary>
        /// <param name="actionNode">
        /// The action node.
        /// </param>
        /// <returns>
        /// The SmartpointFileReplaceOrCreate Manifest Action.
        /// </returns>
        public IManifestAction ReadNode(XElement actionNode) {
            // Unlike the other readers, this attribute name is camel-cased. Only "filePath"
            // matches, so an entry written as "FilePath" throws when Value is read.
            return new SmartpointFileReplaceOrCreate {
                                                         FilePath =
                                                             actionNode.Attribute("filePath").Value
                                                     };
        }

        #endregion
    }
}
