/*
 * Creates a CopyFile action from a manifest element, taking FromFileName and ToFileName from its
 * fromFileName and toFileName attributes through SafeStringValue.
 */
using System;

using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CopyFileReader : IManifestActionReader
    {
        #region IManifestActionReader Members

        public IManifestAction ReadNode(XElement node)
        {
            return new CopyFile()
            {
                FromFileName = node.Attribute("fromFileName").SafeStringValue(),
                ToFileName = node.Attribute("toFileName").SafeStringValue()
            };
        }

        #endregion
    }
}
