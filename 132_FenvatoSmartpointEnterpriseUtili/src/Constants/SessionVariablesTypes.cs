/*
 * Names the five kinds a session variable can be: a list, a string, or one of three web service
 * forms.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    public abstract class SessionVariablesTypes
    {
        public const string List = "List";

        public const string String = "String";

        public const string WebService = "WebService";

        public const string WebServiceList = "WebServiceList";

        public const string WebServiceValidation = "WebServiceValidation";
    }
}
