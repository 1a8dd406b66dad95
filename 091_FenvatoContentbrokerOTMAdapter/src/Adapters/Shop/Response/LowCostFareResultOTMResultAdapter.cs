/*
 * Turns provider result messages into OTM ErrorWarning entries and stores them as the offers'
 * Result, replacing any Result already there.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Response
{
	internal class LowCostFareResultOTMResultAdapter
	{
		internal static void PerformConversion(System.Collections.ObjectModel.ReadOnlyCollection<ResultMessage> responseMessages, ref Offers offers)
		{
			List<ErrorWarning> warnings = null;
			if (responseMessages != null && responseMessages.Any())
			{
				warnings = new List<ErrorWarning>();
				foreach (var warning in responseMessages)
				{
					// Each message yields two pairs that share the message type as id, named
					// through nameof as "ProviderCode" and "SupplierCode".
					var namesValues = new List<NameValuePair>()
					{
						new NameValuePair(){ id = warning.Type.ToString(), name = nameof(warning.ProviderCode), Value = warning.ProviderCode },
						new NameValuePair(){ id = warning.Type.ToString(), name = nameof(warning.SupplierCode), Value = warning.SupplierCode }
					};

					warnings.Add(new ErrorWarning()
					{
						StatusCode = warning.Code,
						Message = warning.Value,
						NameValuePair = namesValues.ToArray()
					});
				}
			}

			// Null or empty input still sets a Result, with its Items left null rather than an
			// empty array.
			if (offers != null)
			{
				offers.Result = new Result()
				{
					Items = warnings?.ToArray()
				};
			}
		}
	}
}
