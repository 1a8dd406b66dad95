/*
 * Names the three HTTP methods GET, POST and HEAD as enum values.
 */
namespace Fenvato.Smartpoint.HybridCommonModule.Enums
{
    public enum HttpMethods
    {
        GET,
        POST,
        HEAD
    }
}
