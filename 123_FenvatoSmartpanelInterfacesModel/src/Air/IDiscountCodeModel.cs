/*
 * A discount code entry: value, description, percentage flag and validation pattern text.
 */
namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IDiscountCodeModel
    {
        string Value { get; set; }

        string Description { get; set; }

        bool IsPercentage { get; set; }

        string ValidationRegEx { get; set; }
    }
}
