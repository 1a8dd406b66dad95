namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// SmartPnrContextualToolbarButton
    /// </summary>
    public class SmartPnrContextualToolbarButton : SmartToolbarButtonBase
    {
    }
}
