/*
 * Checks how the hotel retail entries typed at the terminal are parsed. A logging entry yields its
 * command type, on or off state and modifier. A toggle entry stores the switch so that a newly
 * created state service sees it. An entry with no on or off is still recognised as a retail
 * command but is invalid. Any other terminal entry gives null. The validation service takes a
 * logging service and a state service built on that same logging service.
 */
using System.Linq;
using Fenvato.Core.Domain;
using Fenvato.Core.Domain.HotelRetailCommands;
using Fenvato.Core.Services;
using Fenvato.HotelRetail.Logging;
using Xunit;

namespace Fenvato.Tests.Core
{
    public class HotelRetailCommandsTests
    {
        [Fact]
        public void A_logging_entry_is_recognised_with_its_state_and_modifier()
        {
            var service = new HotelRetailCommandsValidationService(new LoggingService(), new HotelRetailStateService(new LoggingService()));

            // Surrounding spaces and lower case are accepted, and the /seq part becomes the one
            // modifier of the command.
            var command = service.ParseCommand(" #hotelretailloggingon/seq ");

            Assert.Equal(HotelRetailCommandType.HotelRetailLogging, command.CommandType);
            Assert.Equal(HotelRetailCommandState.On, command.State);
            Assert.True(command.IsSuccess);
            Assert.Equal(HotelRetailCommandModifier.SeqLoggingModifier, command.Modifiers.Single());
        }

        [Fact]
        public void The_toggle_entry_saves_the_switch_for_later_sessions()
        {
            var logging = new LoggingService();
            var service = new HotelRetailCommandsValidationService(logging, new HotelRetailStateService(logging));

            // Only the command type is checked here; the effect is proved by the next line.
            Assert.Equal(HotelRetailCommandType.HotelRetailToggle, service.ParseCommand("#HOTELRETAILON").CommandType);
            // A new state service, separate from the one inside the validation service, already
            // sees the switch as on, so parsing the toggle stores the state beyond that instance.
            Assert.True(new HotelRetailStateService(logging).PersistentState.HotelRetailEnabled);

            // Turning it off succeeds and is stored in the same way, which the next line reads
            // back through another new instance.
            Assert.True(service.ParseCommand("#HOTELRETAILOFF").IsSuccess);
            Assert.False(new HotelRetailStateService(logging).PersistentState.HotelRetailEnabled);
        }

        [Fact]
        public void An_entry_without_on_or_off_is_invalid_and_other_entries_are_not_retail_commands()
        {
            var logging = new LoggingService();
            var service = new HotelRetailCommandsValidationService(logging, new HotelRetailStateService(logging));

            // The prefix alone makes it a retail command, but without ON or OFF it is neither
            // valid nor successful.
            var command = service.ParseCommand("#HOTELRETAIL");
            Assert.True(command.IsHotelRetailCommand);
            Assert.False(command.IsValidCommand);
            Assert.False(command.IsSuccess);
            // A hotel availability entry is not a retail command, so the parser gives null instead
            // of an invalid command object.
            Assert.Null(service.ParseCommand("HOA10JAN-12JANLON"));
        }
    }
}
