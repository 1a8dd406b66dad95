/*
 * Lists two failure kinds: access denied and timeout.
 */
using System.Threading;
using Fenvato.HostAccess.Helpers;

namespace Fenvato.HostAccess.GarrenixHostPlugin.CDSServices
{
    internal enum Errors
    { 
        AccessDenied,
        Timeout      
    };
}
