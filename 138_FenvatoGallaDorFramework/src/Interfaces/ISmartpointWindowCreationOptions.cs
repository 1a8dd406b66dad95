using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Framework;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.SmartpointWindowCreationOptions</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ISmartpointWindowCreationOptions
    {
        FrameworkElement Content { get; set; }

        ISmartpointWindow Owner { get; set; }

        string Name { get; set; }

        string Title { get; set; }

        Action<ISmartpointWindow> AdditionalSetup { get; set; }

        ResizeMode SizableMode { get; set; }

        /// <summary>Applying these options to a window created by UIHelper sets its owner, content, title, sizing and position.</summary>
        void ApplyTo(ISmartpointWindow window, UIHelper uiHelper);
    }
}
