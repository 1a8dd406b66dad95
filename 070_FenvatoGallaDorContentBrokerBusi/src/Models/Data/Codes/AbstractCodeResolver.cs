/*
 * Base for code resolvers. Subclasses supply Resolve, and the indexer and MustResolve build on it.
 */
using System;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Codes;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes
{
    public abstract class AbstractCodeResolver : ICodeResolver
    {
        public string this[string code]
        {
            get {
                return Resolve(code);
            }
        }

        public static ParsedCode Parse(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException("code");
            }

            // Splits "abc.xy" into Code "ABC" and Domain "XY". Input without a dot leaves a single
            // element, so reading elts[1] throws IndexOutOfRangeException.
            string[] elts = code.Trim().ToUpper().Split('.');

            return new ParsedCode()
            {
                Code = elts[0],
                Domain = elts[1]
            };
        }
        
        public string MustResolve(string code)
        {
            string mapping = Resolve(code);

            // Null and empty mappings both count as not found; the thrown exception carries no
            // code.
            if (!string.IsNullOrEmpty(mapping))
            {
                return mapping;
            }

            throw new CodeNotFoundException();
        }

        public abstract string Resolve(string code);
    }
}
