/*
 * Redirects failed loads of listed assemblies to one pinned version through the app domain's
 * AssemblyResolve event. After Enable subscribes the handler, each load the runtime cannot satisfy
 * is checked against the list. A matching request is reloaded with the listed version, and any
 * other request gets null so normal failure proceeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fenvato.Core.Helpers
{
    public static class AssemblyRedirectHelper
    {
        private static readonly List<KeyValuePair<string, Version>> AssembliesToRedirect = new List<KeyValuePair<string, Version>>
        {
            new KeyValuePair<string, Version>("System.Threading.Tasks", new Version("2.6.10.0"))
        };

        public static void Enable()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;
        }

        static Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // args.Name is a full display name with version and culture parts, so the prefix test
            // matches on the simple name; any longer name beginning with the key matches too.
            var assemblyToRedirect = AssembliesToRedirect.FirstOrDefault(a => args.Name.StartsWith(a.Key, StringComparison.InvariantCultureIgnoreCase));

            // A default KeyValuePair has a null Key, which marks no match.
            // A request already at the pinned version is not redirected again.
            var requestedName = new AssemblyName(args.Name);
            if (assemblyToRedirect.Key != null && requestedName.Version != assemblyToRedirect.Value)
            {                
                return Assembly.Load(new AssemblyName(args.Name) { Version = assemblyToRedirect.Value });
            }

            return null;
        }
    }
}
