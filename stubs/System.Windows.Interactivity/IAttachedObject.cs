// Stand-in for System.Windows.Interactivity.IAttachedObject (Blend behaviours), which no registry
// here serves.
namespace System.Windows.Interactivity
{
    /// <summary>An object that is attached to one host element at a time.</summary>
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }
}
