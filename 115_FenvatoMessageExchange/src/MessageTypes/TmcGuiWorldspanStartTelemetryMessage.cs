/*
 * Another empty payload type that is routed by type name only.
 */
namespace Fenvato.MessageExchange.MessageTypes
{
    public class TmcGuiWorldspanStartTelemetryMessage
    {
    }
}
