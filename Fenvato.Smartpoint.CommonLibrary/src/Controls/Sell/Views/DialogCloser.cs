/*
 * Ties a sell view's window to its view model: each time the view's DataContext changes, the close
 * handler moves from the old SellViewModelBase to the new one, so RequestClose closes the hosting
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views
{
    /// <summary>Closes the window of a sell view when its view model asks to close.</summary>
    internal static class DialogCloser
    {
        public static void Attach(UserControl view)
        {
            EventHandler close = (sender, e) =>
            {
                Window window = Window.GetWindow(view);
                if (window != null)
                {
                    window.Close();
                }
            };

            // Only later changes are seen, so Attach must run before the view model is assigned;
            // unsubscribing the old model stops a replaced model from closing the window.
            view.DataContextChanged += (sender, e) =>
            {
                var previous = e.OldValue as SellViewModelBase;
                if (previous != null)
                {
                    previous.RequestClose -= close;
                }

                var current = e.NewValue as SellViewModelBase;
                if (current != null)
                {
                    current.RequestClose += close;
                }
            };
        }
    }
}
