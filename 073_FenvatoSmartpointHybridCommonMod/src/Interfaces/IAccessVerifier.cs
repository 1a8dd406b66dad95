/*
 * Declares one true-or-false check of whether access is allowed.
 */
using Fenvato.Smartpoint.HybridCommonModule.Models;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    internal interface IAccessVerifier
    {
        bool IsAccessAllowed();
    }
}
