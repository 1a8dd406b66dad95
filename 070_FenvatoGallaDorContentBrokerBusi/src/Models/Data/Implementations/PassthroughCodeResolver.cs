/*
 * Implements the abstract code resolver by handing back each input code unchanged, so a null code
 * in gives null out.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Implementations
{
    public class PassthroughCodeResolver : AbstractCodeResolver
    {
        public override string Resolve(string code)
        {
            return code;
        }
    }
}
