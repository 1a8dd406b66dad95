/*
 * Builds a CheckVariableIsDefined action from a manifest element, reading its message attribute
 * and, unless a variable name was fixed at construction, its variable attribute.
 */
using System;

using System.Xml.Linq;
namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CheckVariableIsDefinedReader : IManifestActionReader
    {
        private readonly string _variableName;
        public CheckVariableIsDefinedReader()
        {
        }

        /// <summary>
        /// A non-empty varname overrides the element's variable attribute for every node this
        /// reader handles; the parameterless constructor leaves it null so the attribute is used
        /// instead.
        /// </summary>
        public CheckVariableIsDefinedReader(string varname)
        {
            _variableName = varname;
        }

        #region IManifestActionReader Members

        public IManifestAction ReadNode(XElement actionNode)
        {
            return new CheckVariableIsDefined()
            {
                Message = actionNode.Attribute("message").SafeStringValue(),
                VariableName = string.IsNullOrEmpty(_variableName) ? actionNode.Attribute("variable").SafeStringValue() : _variableName
            };

        }


        #endregion
    }

}
