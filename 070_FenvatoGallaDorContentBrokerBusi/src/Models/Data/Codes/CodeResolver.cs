/*
 * Global access point: Instance yields a lazily built ICodeResolver, a PassthroughCodeResolver
 * unless SetImplementation picks another type before the first read.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Codes;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Data;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Implementations;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes
{
    public class CodeResolver : ConfigurableSingletonFactory<ICodeResolver,PassthroughCodeResolver>
    {
    }

}
