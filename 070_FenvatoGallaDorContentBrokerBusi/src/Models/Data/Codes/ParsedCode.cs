/*
 * A code and domain pair; ToString rejoins them with a dot, the reverse of
 * AbstractCodeResolver.Parse.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Codes
{
    public class ParsedCode
    {
        public string Code { get; set; }
        public string Domain { get; set; }
        public override string ToString()
        {
            return string.Format("{0}.{1}", Code, Domain);
        }
    }
}
