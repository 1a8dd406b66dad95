/*
 * Holds setting key names; three of them are short codes such as LastWS, CPM and GVE.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class SettingsKeys
    {
        public const string LastWebService = "LastWS";
        public const string Paging = "Paging";
        public const string PageSize = "PageSize";
        public const string CloseProfileMove = "CPM";
        public const string GlobalValuesEmulation = "GVE";
    }

}
