/*
 * Editability modes, each given an explicit int value: 0, 1 and 2.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    public enum eEditable: int
    {
        Repeatable=0,
        Editable=1,
        NotEditable=2
    }
}
