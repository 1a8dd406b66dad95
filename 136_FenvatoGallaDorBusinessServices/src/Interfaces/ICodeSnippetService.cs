using Fenvato.GallaDor.Data.Interfaces;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.CodeSnippetService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface ICodeSnippetService
    {
        /// <summary>A null id short-circuits to null without touching the repository.</summary>
        CodeSnippet GetCodeSnippet(long? codeSnippetId);
    }
}
