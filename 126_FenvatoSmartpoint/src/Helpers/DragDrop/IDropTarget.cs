/*
 * Lets a target respond while an item is dragged over it and when it is dropped.
 */
namespace Fenvato.Smartpoint.Helpers.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(DropInfo dropInfo);
        void Drop(DropInfo dropInfo);
    }
}
