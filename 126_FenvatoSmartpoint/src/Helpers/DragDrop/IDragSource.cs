/*
 * Lets a source object start a drag, given its drag information.
 */
namespace Fenvato.Smartpoint.Helpers.DragDrop
{
    public interface IDragSource
    {
        void StartDrag(DragInfo dragInfo);
    }
}
