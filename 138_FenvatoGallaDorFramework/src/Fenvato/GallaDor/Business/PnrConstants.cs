/*
 * Groups public string constants, each a short line prefix, named for notepad, invoice and
 * category lines.
 */
namespace Fenvato.GallaDor.Business
{
    public class PnrConstants
    {
        public const string ApolloInvoice = "T-";

        public const string ElsavanNotepad = "NP.";

        public const string ElsavanInvoice = "DI.";

        public const string AcCategory = "AC-";

        public const string ApolloNotepad = "@:5";
    }
}
