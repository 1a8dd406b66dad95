/*
 * Holds settings for a new window and copies them onto it in ApplyTo; CreateMinimizableWindow
 * calls ApplyTo after creating the window and before AdditionalSetup runs.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.GallaDor.Framework
{
    public class SmartpointWindowCreationOptions : ISmartpointWindowCreationOptions
    {
        public FrameworkElement Content { get; set; }
        public ISmartpointWindow Owner { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public Action<ISmartpointWindow> AdditionalSetup { get; set; }
        public ResizeMode SizableMode { get; set; }

        public void ApplyTo(ISmartpointWindow window, UIHelper uiHelper)
        {
            // An owner already set on the window is kept; only an unset one is resolved from
            // Owner.
            if (window.Owner == null)
            {
                window.Owner = uiHelper.GetOwnerWindow(Owner);
            }

            window.Content = Content;
            window.Title = Title;
            window.ResizeMode = SizableMode;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Caps the content-sized height at the current terminal window's height.
            window.MaxHeight = uiHelper.CurrentSmartTerminalWindow.Height;
        }
    }
}
