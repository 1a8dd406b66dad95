/*
 * Adds no members to PriceDifferenceFareModel, so it carries the same amount, currency and
 * components.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ChangeFeeModel : PriceDifferenceFareModel
    {        
    }
}
