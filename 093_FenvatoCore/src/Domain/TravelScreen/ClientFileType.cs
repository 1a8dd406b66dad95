/*
 * Kind of an IClientFile; Unknown is value zero, so a field not yet set reads Unknown.
 */
namespace Fenvato.Core.Domain.TravelScreen
{
    public enum ClientFileType
    {
        Unknown,
        Agency,
        Business,
        Personal
    }
}
