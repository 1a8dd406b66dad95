namespace Fenvato.Marketplace.Manifest.Actions
{
    /// <summary>
    /// One install step of a package manifest. Execute and Undo return false when the step had
    /// nothing to do or was refused, and throw a ManifestException when it failed.
    /// </summary>
    public interface IManifestAction
    {
        bool CanBeUndone { get; }

        bool Execute(PackageManifestContext context);

        bool Undo(PackageManifestContext context);
    }

    /// <summary>
    /// Builds an action from its manifest element.
    /// </summary>
    public interface IManifestActionReader
    {
        IManifestAction ReadNode(System.Xml.Linq.XElement actionNode);
    }

    /// <summary>
    /// Writes an action as its manifest element.
    /// </summary>
    public interface IManifestActionWriter
    {
        System.Xml.Linq.XElement GetActionElement(IManifestAction action);
    }

    public interface IManifestActionWriter<T> where T : IManifestAction
    {
        System.Xml.Linq.XElement GetActionElement(T action);
    }
}
