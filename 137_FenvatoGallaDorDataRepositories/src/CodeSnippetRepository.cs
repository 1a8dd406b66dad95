using System.Linq;

using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
  /// <summary>
  /// The code snippet repository
  /// </summary>
  public class CodeSnippetRepository : BaseRepository, ICodeSnippetRepository
  {
    /// <summary>
    /// Gets the code snippet.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns>
    /// Code snippet.
    /// </returns>
    public CodeSnippet GetCodeSnippet(long id)
    {
      // Returns null when no snippet has the given id.
      return this.context.CodeSnippet.FirstOrDefault(c => c.Id == id);
    }
  }
}
