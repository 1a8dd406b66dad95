using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.ViewModels;
using Fenvato.Smartpoint.Enterprise.Views;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Business.ViewModels;
using Fenvato.GallaDor.Business.Views;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Utils.Events;
using Fenvato.GallaDor.Utils.Logging;
using Fenvato.TravelData;
using MenuItem = Fenvato.Smartpoint.Enterprise.Model.MenuItem;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.PnrAssistCoreService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IPnrAssistCoreService
    {
        /// <summary>The OnTenantChanged event</summary>
        event EventHandler<TenantChangedEventArgs> OnTenantChanged;

        /// <summary>The OnFlow changed event</summary>
        event EventHandler<FlowChangedEventArgs> OnFlowChangedEvent;

        /// <summary>The record locator changed event</summary>
        event EventHandler<RecordLocatorEventArgs> OnRecordLocatorChangedEvent;

        /// <summary>Raised when the global settings have been applied</summary>
        event EventHandler<CoreHelperEventArgs> OnGlobalSettingsApplied;

        /// <summary>Gets and sets the LastAlertMessage</summary>
        IMessage LastAlertMessage { get; set; }

        /// <summary>Indicates if the product is authorized for the logged agent.</summary>
        bool IsAuthorizedPNRAssit { get; set; }

        /// <summary>IsPnrAssistProductAuthorized</summary>
        bool IsPnrAssistProductAuthorized();

        /// <summary>IsPnrAssistProductAuthorized</summary>
        bool IsPnrAssistProductAuthorized(string pcc);

        /// <summary>Gets the client setting.</summary>
        string GetClientAppSetting(string setting);

        /// <summary>Gets the client app setting value</summary>
        string GetClientAppSettingValue(MasterClientAppSettings masterSetting);

        /// <summary>Gets the app client setting.</summary>
        List<ClientAppSettings> GetAllClientAppSettings();

        /// <summary>GetAllMasterClientAppSettings</summary>
        List<MasterClientAppSettings> GetAllMasterClientAppSettings();

        /// <summary>Verify if is set to divert host command</summary>
        bool IsDivertHostCommand();
    }
}
