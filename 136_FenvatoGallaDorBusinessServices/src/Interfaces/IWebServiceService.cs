using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Data.Common;
using System.Windows.Threading;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Models.Interfaces;
using Fenvato.UniversalConnector;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.WebServiceService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IWebServiceService
    {
        /// <summary>Method for getting external web service data.</summary>
        DataTable GetWebServiceData(ExternalConnection connection, Dictionary<string, string> aditionalReplacements);
    }
}
