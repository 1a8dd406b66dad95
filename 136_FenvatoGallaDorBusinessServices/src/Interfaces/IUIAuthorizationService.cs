using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Business.Managers;
using Fenvato.GallaDor.Business.ViewModels;
using Fenvato.GallaDor.Business.Views;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Events;
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Controls;
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.UIAuthorizationService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IUIAuthorizationService
    {

    }
}
