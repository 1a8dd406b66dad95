/*
 * Holds one shared label string for SSR docs parsing.
 */
namespace Fenvato.APISManager
{
    public class Constants
    {
        #region CaxKit RLOC parsing items
        public const string SSRDOCS_LABEL = "SSR DOCS";
        #endregion
    }
}
