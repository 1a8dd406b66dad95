/*
 * Holds one bank account record as JSON. Each property is bound by JsonProperty to a camel-case
 * key such as bankAcctName, so renaming a C# property leaves the wire name alone, but editing the
 * attribute string changes it.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiBankAcct
	{
		[JsonProperty(PropertyName = "bankAcctName")] public string BankAcctName { get; set; }
		[JsonProperty(PropertyName = "bankID")] public string BankID { get; set; }
		[JsonProperty(PropertyName = "acctType")] public string AcctType { get; set; }
		[JsonProperty(PropertyName = "bankAcctNumber")] public string BankAcctNumber { get; set; }
		/// <summary>
		/// Nullable, so a payload without checksAcceptedInd reads back as null rather than false.
		/// </summary>
		[JsonProperty(PropertyName = "checksAcceptedInd")] public bool? ChecksAcceptedInd { get; set; }
		[JsonProperty(PropertyName = "checkNumber")] public string CheckNumber { get; set; }
		[JsonProperty(PropertyName = "shareSynchInd")] public string ShareSynchInd { get; set; }
		[JsonProperty(PropertyName = "shareMarketInd")] public string ShareMarketInd { get; set; }
	}
}
