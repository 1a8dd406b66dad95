using Fenvato.Smartpoint.Enterprise.Context;
using Fenvato.Smartpoint.Enterprise.Context.Core;

namespace Fenvato.GallaDor.Data.Repositories
{
  /// <summary>
  /// Base class for all repository classes.
  /// </summary>
  public abstract class BaseRepository
  {
    /// <summary>
    /// The context.
    /// </summary>
    protected IContext context => DALFactory.Instance;
  }
}
