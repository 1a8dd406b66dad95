/*
 * Wraps the cuisine entries from CuisineCode in a List, unlike the array wrappers beside it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCuisineCodes
	{
		[JsonProperty(PropertyName = "CuisineCode")] public List<HcpApiCuisineCode> CuisineCode { get; set; }
	}
}
