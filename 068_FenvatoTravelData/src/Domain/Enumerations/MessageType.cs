/*
 * Message severities; Info is zero, so unset messages read as Info.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum MessageType
    {
        Info,

        Error,

        Warning
    }
}
