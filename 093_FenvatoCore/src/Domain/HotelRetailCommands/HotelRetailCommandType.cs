/*
 * Lists command kinds; HotelRetailToggle is value zero and thus the default, while Unknown is the
 * last member.
 */
namespace Fenvato.Core.Domain.HotelRetailCommands
{
    public enum HotelRetailCommandType
    {
        HotelRetailToggle,
        HotelRetailLogging,
        TestProvider,
        Unknown
    }
}
