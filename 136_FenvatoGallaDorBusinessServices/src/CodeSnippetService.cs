/*
 * Looks up a code snippet by identifier through the snippet repository, returning early when no
 * identifier is given.
 */
using Fenvato.GallaDor.Business.Interfaces;
using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Business.Services
{
    public class CodeSnippetService : ICodeSnippetService
    {
        private readonly ICodeSnippetRepository codeSnippetRepository;

        public CodeSnippetService(ICodeSnippetRepository codeSnippetRepository)
        {
            this.codeSnippetRepository = codeSnippetRepository;
        }
        
        public CodeSnippet GetCodeSnippet(long? codeSnippetId)
        {
            // A null id returns null without calling the repository, so callers must handle a null
            // snippet.
            if (codeSnippetId == null)
            {
                return null;
            }
            
            return this.codeSnippetRepository.GetCodeSnippet((long)codeSnippetId);
        }
    }
}
