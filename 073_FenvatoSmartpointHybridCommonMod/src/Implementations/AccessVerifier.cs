/*
 * Implements the access check by reporting access as allowed; IsAccessAllowed returns true without
 * consulting any state or input.
 */
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Common;

namespace Fenvato.Smartpoint.HybridCommonModule.Implementations
{
    public class AccessVerifier : IAccessVerifier
    {
        private readonly Logger logger = Logger.Create(nameof(AccessVerifier));

        public bool IsAccessAllowed() {
            return true;
        }
    }
}
