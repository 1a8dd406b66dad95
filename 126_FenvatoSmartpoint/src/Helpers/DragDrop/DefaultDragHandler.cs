using System.Linq;
using System.Windows;

using Fenvato.Smartpoint.Helpers.DragDrop.Utilities;


namespace Fenvato.Smartpoint.Helpers.DragDrop
{
    /// <summary>
    /// Default implementation of the <see cref="IDragSource"/> interface.
    /// </summary>
    public class DefaultDragHandler : IDragSource
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultDragHandler"/> class.
        /// </summary>
        public DefaultDragHandler()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Are called when a <see cref="DragManager"/> detected that a drag operation should start.
        /// </summary>
        /// <param name="dragInfo">
        /// Information about the drag operation. This <see cref="DragInfo"/> instance is also passed
        /// to all other methods in the drop target chain during the drag operation.
        /// </param>
        public virtual void StartDrag(DragInfo dragInfo)
        {
            // A null dragInfo is ignored, and nothing is set on it.
            if (dragInfo != null)
            {
                // One item is dragged as itself and several as a list built by TypeUtilities; with
                // no items Data is left as it was.
                var itemCount = dragInfo.SourceItems.Cast<object>().Count();
                if (itemCount == 1)
                    dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
                else if (itemCount > 1)
                    dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);

                // Copy and Move are both offered, and the drop target chooses between them; no
                // data means the drag offers no effect.
                dragInfo.Effects = dragInfo.Data != null ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
            }
        }

        #endregion
    }
}
