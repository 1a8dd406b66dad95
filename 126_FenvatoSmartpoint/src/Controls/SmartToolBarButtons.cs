/*
 * Six subclasses of SmartToolbarButtonBase that add no members; they differ only by their type
 * names.
 */
namespace Fenvato.Smartpoint.Controls
{
    public class SmartCommandToolbarButton : SmartToolbarButtonBase
    { }

    public class SmartContextualToolbarButton : SmartToolbarButtonBase
    { }

    public class SmartCustomToolbarButton : SmartToolbarButtonBase
    { }

    public class SmartPnrCustomToolbarButton : SmartToolbarButtonBase
    { }

    public class SmartTerminalToolbarButton : SmartToolbarButtonBase
    { }

    public class SmartTerminalWindowHeaderButton : SmartToolbarButtonBase
    {}
}
