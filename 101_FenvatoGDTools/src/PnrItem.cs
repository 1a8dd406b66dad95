/*
 * Abstract base declaring one check against a PNR, returning an object and a summary.
 */
using System.Collections.Generic;

namespace Fenvato.GDTools
{
    public abstract class PnrItem
    {
        public abstract object VerifyItemExists(PNR pnr, bool compareItemNumber, List<object> itemsToExclude, out string summary);
    }
}
