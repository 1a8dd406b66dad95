/*
 * Lets typed writers be called through the untyped IManifestActionWriter. The explicit method
 * casts the action to T, so passing another action type throws InvalidCastException.
 */
using System.Xml.Linq;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public abstract class ManifestActionWriterBase<T> : IManifestActionWriter<T>, IManifestActionWriter
        where T : IManifestAction
    {
        public abstract XElement GetActionElement(T action);

        XElement IManifestActionWriter.GetActionElement(IManifestAction action)
        {
            return GetActionElement((T)action);
        }
    }
}
