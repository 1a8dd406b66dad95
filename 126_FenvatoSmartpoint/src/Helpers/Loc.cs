using Fenvato.Smartpoint.Common;

namespace Fenvato.Smartpoint.Helpers
{
    /// <summary>
    /// Texts of the program by message id (SMARTPOINTnnn), from the language resources; the id
    /// itself when the language resources have no text for it.
    /// </summary>
    public static class Loc
    {
        public static string Get(string id)
        {
            object text = TranslationManager.Instance.Translate(id);
            string value = text == null ? null : text.ToString();
            return string.IsNullOrEmpty(value) || value == "!" + id + "!" ? id : value;
        }
    }
}
