using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Fenvato.GallaDor.Business.Properties;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.GlobalValuesService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IGlobalValuesService
    {
        /// <summary>Gets the global values cached in the XML file.</summary>
        Dictionary<string, string> GlobalValues { get; }

        /// <summary>The injected tenant service</summary>
        ITenantService TenantService { get; set; }
    }
}
