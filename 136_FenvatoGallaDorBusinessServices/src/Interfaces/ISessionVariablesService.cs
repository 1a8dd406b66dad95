using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.GallaDor.Framework.Constants;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.SessionVariablesService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ISessionVariablesService
    {
        /// <summary>Gets the escaped text representation of the dash, in the same string as the current date format.</summary>
        string EscapingDashDateText { get; }

        /// <summary>Gets the text with the replaced Session Variables.</summary>
        string ResolveTextSessionVariables(string textToReplace);

        /// <summary>Gets the text with the replaced System Variables.</summary>
        string ResolveSystemVariables(string input);

        /// <summary>Applies all the system session variables but without removing the escaping date placeholder.</summary>
        string ResolveSystemVariablesUnescaped(string input);

        /// <summary>Gets the session variables by name and flow id.</summary>
        List<SessionVariableDetail> GetListSessionVariableByNameAndFlow(string name);

        /// <summary>Gets the external connection session variables by name and flow id.</summary>
        ExternalConnection GetExternalConnectionSessionVariableByNameAndFlow(string name);
    }
}
