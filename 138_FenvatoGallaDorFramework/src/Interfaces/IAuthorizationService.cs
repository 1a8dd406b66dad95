using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.GallaDor.Framework.Properties;
using Fenvato.GallaDor.Utils;
using Fenvato.GallaDor.Framework;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.AuthorizationService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IAuthorizationService
    {
        /// <summary>Occurs when [on tenant token changed].</summary>
        event EventHandler<TenantTokenChangedEventArgs> OnTenantTokenChanged;
    }
}
