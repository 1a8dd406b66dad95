/*
 * Handles both the on and the off entry in one command class: the base class matches the shared
 * prefix and sets State, and Execute turns that into the stored flag. The new value is written to
 * the persistent state and saved right away. This way the choice outlasts the current session.
 */
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Core.Domain.HotelRetailCommands
{
    /// <summary>
    /// #HOTELRETAILON and #HOTELRETAILOFF: switch hotel retail on or off for later sessions; the
    /// choice is saved in the persistent state.
    /// </summary>
    public class ToggleHotelRetailCommand : HotelRetailCommandBase
    {
        private readonly IHotelRetailStateService stateService;

        public ToggleHotelRetailCommand(IHotelRetailStateService stateService)
        {
            this.stateService = stateService;
        }

        public override HotelRetailCommandType CommandType => HotelRetailCommandType.HotelRetailToggle;

        protected override string Prefix => "#HOTELRETAIL";

        /// <summary>
        /// Each new command object gets the same state service, so all of them read and write one
        /// persistent state.
        /// </summary>
        protected override HotelRetailCommandBase CreateNew() => new ToggleHotelRetailCommand(stateService);

        protected override void Execute()
        {
            // Any state other than On is treated as off.
            var enabled = State == HotelRetailCommandState.On;
            // With no service or no persistent state, nothing is stored and IsSuccess is never set
            // to true.
            if (stateService?.PersistentState == null)
            {
                Message = "HOTEL RETAIL SETTING NOT AVAILABLE";
                return;
            }

            stateService.PersistentState.HotelRetailEnabled = enabled;
            stateService.SavePersistentState();
            IsSuccess = true;
            Message = enabled ? "HOTEL RETAIL ENABLED" : "HOTEL RETAIL DISABLED";
        }
    }
}
