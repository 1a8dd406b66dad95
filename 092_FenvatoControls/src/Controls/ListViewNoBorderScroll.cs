/*
 * A ListView that lets a mouse move through only when it comes from a scrollbar Thumb and marks
 * every other preview mouse move handled. It ignores mouse-capture changes, stops preview
 * mouse-down events whose source has a Popup parent, and exposes itself to UI Automation through a
 * GenericAutomationPeer.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Fenvato.Controls.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Fenvato.Controls.Controls
{
    public class ListViewNoBorderScroll : ListView
    {
        /// <summary>
        /// Base runs first so attached preview handlers still see the move. Marking it handled
        /// afterwards also handles the paired bubbling MouseMove, so thumb drags are the only moves
        /// that get past this control.
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (e.OriginalSource is Thumb)
            {
                return;
            }
            e.Handled = true;
        }

        protected override void OnIsMouseCapturedChanged(DependencyPropertyChangedEventArgs e)
        {
            // Skipping, because when it is set to true, the Wpf scroll thumb does not work anymore.
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            // A true result marks the press handled and skips the base ListView handling, so the
            // list does not react to clicks inside a popup.
            if (IsPopup(e.OriginalSource))
            {
                e.Handled = true;
            }
            else
            {
                base.OnPreviewMouseDown(e);
            }
        }

        private static bool IsPopup(object source)
        {
            var elementSource = source as FrameworkElement;
            DependencyObject parent = elementSource.TryFindParent<Popup>();
            return parent != null;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new GenericAutomationPeer(this);
        }
    }
}
