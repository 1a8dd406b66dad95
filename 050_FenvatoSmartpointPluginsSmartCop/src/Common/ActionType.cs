namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    /// <summary>
    /// What a copy window shows and copies: air shopping, air availability, hotel availability,
    /// the booking file (PNR), a timetable, or the main window with all of them.
    /// </summary>
    public enum ActionType
    {
        MainView,
        Shopping,
        Availability,
        Hotel,
        PNR,
        TT
    }
}
