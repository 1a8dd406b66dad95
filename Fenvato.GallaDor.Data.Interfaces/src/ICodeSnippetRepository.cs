using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.GallaDor.Data.Interfaces
{
    /// <summary>The data access of the CodeSnippetRepository (implemented in Fenvato.GallaDor.Data.Repositories).</summary>
    public interface ICodeSnippetRepository
    {
        CodeSnippet GetCodeSnippet(long id);
    }
}
