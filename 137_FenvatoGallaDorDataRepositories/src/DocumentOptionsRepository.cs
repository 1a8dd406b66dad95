using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.GallaDor.Data.Interfaces;

namespace Fenvato.GallaDor.Data.Repositories
{
  /// <summary>
  /// The document options repository.
  /// </summary>
  public class DocumentOptionsRepository : BaseRepository, IDocumentOptionsRepository
  {
    /// <summary>
    /// Gets the document options by flow.
    /// </summary>
    /// <param name="flow">
    /// The flow.
    /// </param>
    /// <returns>
    /// Document option list.
    /// </returns>
    public List<DocumentOptionForFare> GetDocumentOptionsByFlow(CorporateAccount flow)
    {
      // Loads every fare document option belonging to the corporate account; flow must not be
      // null.
      var documentOptionForFares = this.context.DocumentOptionForFare
        .Where(d => d.CorporateAccountIdFky == flow.Id).ToList();

      foreach (var documentOptionForFare in documentOptionForFares)
      {
        // Entry formats are read with one query per option and assigned to it, replacing whatever
        // the option held before; an option with no matches gets an empty list.
        documentOptionForFare.DocumentEntryFormat = this.context.DocumentEntryFormat
          .Where(e => e.DocumentOptionForFareIdFky == documentOptionForFare.Id).ToList();
      }

      return documentOptionForFares;
    }
  }
}
