/*
 * Returns the TID codes held by the repository, with no filtering or tenant lookup.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class TidParametersService : ITidParametersService
    {
        private ITidParametersRepository tidParametersRepository;

        public TidParametersService(ITidParametersRepository tidParametersRepository)
        {
            this.tidParametersRepository = tidParametersRepository;

        }

        /// <summary>
        /// The repository's list is handed back unchanged.
        /// </summary>
        public List<TIDCode> GetTidParameters()
        {
            return this.tidParametersRepository.GetTidCodes();
        }
    }
}
