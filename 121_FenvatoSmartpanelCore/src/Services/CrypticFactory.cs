/*
 * Hands out two injected entries services; each Create method returns the instance given to the
 * constructor, so every caller of one factory shares it.
 */
using Fenvato.Smartpanel.Core.Interfaces;

namespace Fenvato.Smartpanel.Core.Services
{
    public class CrypticFactory : ICrypticfactory
    {
        private readonly IApolloEntriesService apolloEntriesService;
        private readonly IElsavanEntriesService elsavanEntriesService;

        /// <summary>
        /// Neither argument is checked, so a null passed here is later returned by its Create
        /// method.
        /// </summary>
        public CrypticFactory(IApolloEntriesService apolloEntriesService, IElsavanEntriesService elsavanEntriesService)
        {
            this.apolloEntriesService = apolloEntriesService;
            this.elsavanEntriesService = elsavanEntriesService;
        }

        public IApolloEntriesService CreateApolloEntriesService()
        {
            return apolloEntriesService;
        }

        public IElsavanEntriesService CreateElsavanEntriesService()
        {
            return elsavanEntriesService;
        }
    }
}
