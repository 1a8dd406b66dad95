/*
 * Turns ErrorWarning entries into ResultMessage objects and adds them to the response in a single
 * call. A null or empty array still calls AddResponseMessage, with an empty list.
 */
using System.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Response;
using System.Collections.Generic;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
    internal class OTMResultLowCostFareResultAdapter
    {
        internal static void PerformConversion(ErrorWarning[] errorWarnings, ref LowCostFareResponse response)
        {
            var domainResultMessages = new List<ResultMessage>();

            if (errorWarnings is not null && errorWarnings.Any())
            {
                foreach (var errorWarning in errorWarnings)
                {
                    // The message type comes from the id of the first name/value pair, not from a
                    // pair with a given name.
                    var messageType = errorWarning.NameValuePair?.FirstOrDefault()?.id;

                    // The success flag of TryParse is ignored, so result is used whether or not
                    // the id was present or recognized.
                    MessageType.TryParse(messageType, out MessageType result);

                    // ProviderCode and SupplierCode come from pairs matched by name, and each
                    // stays null when no such pair exists.
                    var resultMessage = new ResultMessage(errorWarning.StatusCode, result, errorWarning.Message)
                    {
                        ProviderCode = errorWarning.NameValuePair?.FirstOrDefault(x => x.name == "ProviderCode")?.Value,
                        SupplierCode = errorWarning.NameValuePair?.FirstOrDefault(x => x.name == "SupplierCode")?.Value
                    };

                    domainResultMessages.Add(resultMessage);
                }
            }

            response.AddResponseMessage(domainResultMessages);
        }
    }
}
