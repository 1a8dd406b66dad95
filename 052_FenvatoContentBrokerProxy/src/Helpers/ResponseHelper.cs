/*
 * Reads price amount, currency, reference and status from an XML response into a ConfirmModel. It
 * adds the last hold date only when the remarks status is Hold and that date is non-empty. It
 * returns the model as camelCase JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Fenvato.ContentBrokerProxy.Models;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Fenvato.ContentBrokerProxy.Helpers
{
    public class ResponseHelper
    {
        #region Public Methods

        public string ParseResponse(XElement response)
        {
            ConfirmModel data = new ConfirmModel();
            // Each value comes from the first matching element anywhere in the response, so a
            // missing element or child throws rather than leaving a default; the parse uses the
            // invariant culture.
            data.Amount = double.Parse(response.Descendants("Price").First().Element("Amount").Value, CultureInfo.InvariantCulture);
            data.Currency = response.Descendants("Price").First().Element("Currency").Value;
            data.Reference = response.Descendants("RailFareModel").First().Element("Reference").Value;
            data.Status = response.Descendants("BookLCCResp").First().Element("Status").Value;
            // Status comes from the first RemarksInformationModel, so a response without one, or
            // without its Status child, throws. LastHoldDate is read only after Status equals
            // "Hold" exactly, with case counted.
            if (response.Descendants("RemarksInformationModel").First().Element("Status").Value == "Hold" &&
               !string.IsNullOrEmpty(response.Descendants("RemarksInformationModel").First().Element("LastHoldDate").Value))
            {
                data.LastHoldDate = response.Descendants("RemarksInformationModel").First().Element("LastHoldDate").Value;
                data.hasLastHoldDate = true;
            }
            // The camelCase resolver turns Amount into amount, while hasLastHoldDate keeps its
            // name.
            return JsonConvert.SerializeObject(data, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
        }

        #endregion Public Methods
    }
}
