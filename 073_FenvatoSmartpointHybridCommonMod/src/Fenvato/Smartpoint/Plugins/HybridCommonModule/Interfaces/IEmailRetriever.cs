/*
 * Declares a single Retrieve call that returns a string.
 */
namespace Fenvato.Smartpoint.Plugins.HybridCommonModule.Interfaces
{
    internal interface IEmailRetriever
    {
        string Retrieve();
    }
}
