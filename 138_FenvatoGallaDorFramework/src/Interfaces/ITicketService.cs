using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Logging;
using Fenvato.Smartpoint.PNRBuilderCustomModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.GallaDor.Framework.PnrServices;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.PnrServices.TicketService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ITicketService
    {
    }
}
