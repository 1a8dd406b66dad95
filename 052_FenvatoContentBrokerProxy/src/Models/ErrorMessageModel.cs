/*
 * Wraps one error message string; BookResponseModel.Error holds a list of them.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ErrorMessageModel
    {
        public string ErrorMessage { get; set; }
    }
}
