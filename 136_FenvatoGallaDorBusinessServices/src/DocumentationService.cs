/*
 * Keeps a document options repository and a flow service, both passed in through the constructor,
 * as fields of this IDocumentationService implementation.
 */
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Business.Services
{
    public class DocumentationService : IDocumentationService
    {
        private IDocumentOptionsRepository documentOptionsRepository;
        private IFlowService flowService;

        /// <summary>
        /// Both arguments are stored as given, with no null checks.
        /// </summary>
        public DocumentationService(IDocumentOptionsRepository documentOptionsRepository, IFlowService flowService)
        {
            this.documentOptionsRepository = documentOptionsRepository;
            this.flowService = flowService;
        }
    }
}
