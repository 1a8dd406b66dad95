/*
 * Three journey kinds: Single is 0, Outbound 1, Inbound 2.
 */
using System;

namespace Fenvato.Smartpanel.Enumerations
{
    public enum JourneyType
    {
        Single,
        Outbound,
        Inbound
    }
}
