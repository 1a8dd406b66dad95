namespace Fenvato.Smartpoint.Controls.MultiWindow
{
    /// <summary>
    /// The kinds of window a plug-in asks the multi-window layout for: a Smartpoint window (a
    /// terminal with its booking viewer) or a window holding a terminal only.
    /// </summary>
    public enum SmartTileViewItemType
    {
        SmartWindow,
        TerminalOnlyWindow,
    }
}
