namespace Fenvato.Smartpoint.Plugins.SmartCopy.Interface
{
    /// <summary>
    /// A row of a copy grid the agent can tick; only ticked rows are copied.
    /// </summary>
    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }
}
