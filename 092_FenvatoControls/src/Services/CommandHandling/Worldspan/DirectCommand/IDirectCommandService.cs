/*
 * Maps a direct command text to a response string, with a separate provider initialisation call.
 */
namespace Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand
{
    public interface IDirectCommandService
    {
        string GetDirectCommandResponse(string commandText);

        void InitProviders();
    }
}
