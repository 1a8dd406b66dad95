using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Utils.Logging;
using Fenvato.TravelData;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.FlowService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IFlowService
    {
        /// <summary>Gets the current record flow.</summary>
        CorporateAccount CurrentFlow { get; }

        /// <summary>Gets the default flow.</summary>
        CorporateAccount GetDefaultFlow();

        /// <summary>Gets the flow id for the bookdingfile.</summary>
        CorporateAccount GetFlowByBookingFile(BookingFile bookingFile);

        /// <summary>Returns the actions to apply to the received PNR depending on the current flow.</summary>
        List<AccountActivityAction> GetFlowActions();
    }
}
