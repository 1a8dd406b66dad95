/*
 * Lists snippet types numbered 1 to 5, each with a description; RunFromSnippet is described as RUN
 * FORM SNIPPET.
 */
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Enums
{
    public enum eSnippetType
    {
        [Description("Actions")]
        Action = 1,
        [Description("String")]
        String = 2,
        [Description("Quality Controls")]
        QualityControl = 3,
        [Description("RUN FORM SNIPPET")]
        RunFromSnippet = 4,
        [Description("List")]
        List = 5,
    }
}
