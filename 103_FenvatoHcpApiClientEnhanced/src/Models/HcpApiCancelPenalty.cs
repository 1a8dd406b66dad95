/*
 * Describes one cancellation penalty. A nested deadline says when it applies and an
 * amount-or-percent object says how much, with descriptive paragraphs alongside. It also carries
 * code fields, a non-refundable flag, weekday flags and a start, duration and end window.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
	public class HcpApiCancelPenalty
	{
		[JsonProperty(PropertyName = "Deadline")] public HcpApiDeadline Deadline { get; set; }
		[JsonProperty(PropertyName = "AmountPercent")] public HcpApiAmountPercent AmountPercent { get; set; }
		[JsonProperty(PropertyName = "PenaltyDescription")] public HcpApiParagraphType[] PenaltyDescription { get; set; }
		[JsonProperty(PropertyName = "ConfirmClassCode")] public string ConfirmClassCode { get; set; }
		[JsonProperty(PropertyName = "PolicyCode")] public string PolicyCode { get; set; }
		[JsonProperty(PropertyName = "NonRefundable")] public bool? NonRefundable { get; set; }
		[JsonProperty(PropertyName = "RoomTypeCode")] public string RoomTypeCode { get; set; }
		/// <summary>
		/// Each weekday flag is nullable, so an absent key gives null, which is distinct from an
		/// explicit false; the Wednesday key is spelled Weds.
		/// </summary>
		[JsonProperty(PropertyName = "Mon")] public bool? Mon { get; set; }
		[JsonProperty(PropertyName = "Tue")] public bool? Tue { get; set; }
		[JsonProperty(PropertyName = "Weds")] public bool? Weds { get; set; }
		[JsonProperty(PropertyName = "Thur")] public bool? Thur { get; set; }
		[JsonProperty(PropertyName = "Fri")] public bool? Fri { get; set; }
		[JsonProperty(PropertyName = "Sat")] public bool? Sat { get; set; }
		[JsonProperty(PropertyName = "Sun")] public bool? Sun { get; set; }
		/// <summary>
		/// Start, Duration and End stay raw strings, and nothing here parses them, so callers must
		/// interpret their format.
		/// </summary>
		[JsonProperty(PropertyName = "Start")] public string Start { get; set; }
		[JsonProperty(PropertyName = "Duration")] public string Duration { get; set; }
		[JsonProperty(PropertyName = "End")] public string End { get; set; }
	}
}
