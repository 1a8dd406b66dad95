/*
 * Serializes a CopyFile action to a CopyFile element whose attribute names match what
 * CopyFileReader reads; a null file name property makes the XAttribute constructor throw.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CopyFileWriter : ManifestActionWriterBase<CopyFile>
    {
        #region Overrides

        public override XElement GetActionElement(CopyFile action)
        {
            return new XElement("CopyFile",
                new XAttribute("toFileName", action.ToFileName),
                new XAttribute("fromFileName", action.FromFileName));
        }

        #endregion
    }
}
