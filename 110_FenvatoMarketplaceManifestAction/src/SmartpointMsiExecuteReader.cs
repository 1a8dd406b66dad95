/*
 * Creates a SmartpointMsiExecute action from the msiPath attribute, which stays relative until
 * Execute resolves it with GetSourceName; a missing attribute throws on Value.
 */
using System;

using System.Xml.Linq;
namespace Fenvato.Marketplace.Manifest.Actions
{
    /// <summary>
    /// Action reader for SmartpointMsiExecute.
    /// </summary>
    public class SmartpointMsiExecuteReader : IManifestActionReader
    {
        #region IManifestActionReader Members

        public IManifestAction ReadNode(XElement actionNode)
        {
            return (new SmartpointMsiExecute()
                {
                    MsiPath = actionNode.Attribute("msiPath").Value
                });
        }

        #endregion
    }
}
