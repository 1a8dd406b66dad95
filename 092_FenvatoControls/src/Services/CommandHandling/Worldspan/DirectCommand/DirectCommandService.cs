/*
 * Sends raw command text through a provider that InitProviders creates lazily and that is reused
 * afterwards.
 */
using Fenvato.Core.Interfaces.Hub;

namespace Fenvato.Controls.Services.CommandHandling.Worldspan.DirectCommand
{
    /// <summary>
    /// Direct entry command via WorldSpan
    /// </summary>
    public class DirectCommandService : IDirectCommandService
    {
        private readonly IProvidersFactory providersFactory;

        private IWorldSpanCommandProvider provider;

        public DirectCommandService(IProvidersFactory providersFactory)
        {
            this.providersFactory = providersFactory;
        }

        /// <summary>
        /// Relies on InitProviders having run first, because the provider field is null until then.
        /// The second argument to RunDirectCommand is always true here.
        /// </summary>
        public string GetDirectCommandResponse(string commandText)
        {
            var directCommandResponse = provider.RunDirectCommand(commandText, true);

            return directCommandResponse;
        }

        public void InitProviders()
        {
            // Repeat calls keep the first provider instead of creating another.
            if (provider == null)
            {
                provider = providersFactory.CreateDirectCommandProvider();
            }
        }
    }
}
