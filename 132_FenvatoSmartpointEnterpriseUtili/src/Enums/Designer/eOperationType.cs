/*
 * Lists three ways a control can be set aside: collapsed, disabled or hidden.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums.Designer
{
    public enum eOperationType
    {
        Collapsed = 0,
        Disable,
        Hide
    }
}
