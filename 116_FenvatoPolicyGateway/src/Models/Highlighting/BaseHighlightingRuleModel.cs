/*
 * Empty base that lets ranking and warning rules share one response list.
 */
namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public class BaseHighlightingRuleModel
    {
    }
}
