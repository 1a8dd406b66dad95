using Telerik.Windows.Controls;

namespace Fenvato.Smartpoint.CommonLibrary.Controls
{
    /// <summary>The date picker of the search and sell forms; behaviours attach to it by this type.</summary>
    public class SmartRadDateTimePicker : RadDateTimePicker
    {
    }
}
