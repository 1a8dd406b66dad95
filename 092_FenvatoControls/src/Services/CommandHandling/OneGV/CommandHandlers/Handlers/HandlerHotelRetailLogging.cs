/*
 * Parses the command text with the validation service on a thread-pool task and maps the parsed
 * command to Success or WarningMessage. It then switches the logging service's output to match the
 * parsed state and modifiers. The response and the logging change are decided separately. The
 * response needs the HotelRetailLogging command type, while ProcessLoggingCommand looks only at
 * IsSuccess, State and Modifiers.
 */
using System.Linq;
using System.Threading.Tasks;
using Fenvato.Controls.Models.Terminal;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Services.CommandHandling.Common;
using Fenvato.Core.Domain.HotelRetailCommands;
using Fenvato.Core.Interfaces.Models;
using Fenvato.Core.Services;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Services.CommandHandling.OneGV.CommandHandlers.Handlers
{
    public class HandlerHotelRetailLogging : TerminalCommandHandlerBase<CommandHotelRetailLogging>
    {
        private readonly IHotelRetailCommandsValidationService hotelRetailCommandsValidationService;
        private readonly ILoggingService loggingService;

        public HandlerHotelRetailLogging(
            IHotelRetailCommandsValidationService hotelRetailCommandsValidationService,
            ILoggingService loggingService)
        {
            this.hotelRetailCommandsValidationService = hotelRetailCommandsValidationService;
            this.loggingService = loggingService;
        }

        public override Task<CommandResult> HandleAsync(CommandHotelRetailLogging command)
        {
            // Task.Run keeps the parsing and logger switching off the caller's thread. Exceptions
            // thrown inside appear when the returned task is awaited.
            return Task.Run(() =>
            {
                IHotelRetailCommand hotelRetailCommand = hotelRetailCommandsValidationService.ParseCommand(command.CommandText);

                // All three conditions must hold for Success. A null parse result gives
                // WarningMessage, and the null-conditional below then passes a null message.
                var response = hotelRetailCommand != null && 
                               hotelRetailCommand.CommandType == HotelRetailCommandType.HotelRetailLogging &&
                               hotelRetailCommand.IsSuccess ?
                        CommandResponse.Success : CommandResponse.WarningMessage;

                ProcessLoggingCommand(hotelRetailCommand);

                return new CommandResult(response, hotelRetailCommand?.Message);
            });            
        }

        private void ProcessLoggingCommand(IHotelRetailCommand command)
        {
            // A null or failed parse leaves the logging configuration untouched.
            if (command == null || !command.IsSuccess)
            {
                return;
            }

            switch (command.State)
            {
                case HotelRetailCommandState.On:
                    // The Seq modifier picks the Seq logger. Without it, "On" enables the file
                    // logger.
                    if (command.Modifiers.Contains(HotelRetailCommandModifier.SeqLoggingModifier))
                    {
                        loggingService.EnableSeqLogger();
                    }
                    else
                    {
                        loggingService.EnableFileLogger();
                    }
                    break;
                case HotelRetailCommandState.Off:
                    loggingService.DisableLogger();
                    break;
                // Any state other than On or Off changes nothing.
                default:
                    break;
            }
        }
    }
}
