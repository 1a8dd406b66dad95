/*
 * Resolves a code string to another string through an indexer, Resolve or MustResolve.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Codes
{
  public interface ICodeResolver
  {
    string this[string code] { get; }

    string MustResolve(string code);
    string Resolve(string code);
  }
}
