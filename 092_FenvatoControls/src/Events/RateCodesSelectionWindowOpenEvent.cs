namespace Fenvato.Controls.Events
{
    /// <summary>
    /// The rate codes selection window is to open.
    /// </summary>
    public class RateCodesSelectionWindowOpenEvent : IControlEvent
    {
    }
}
