/*
 * Holds informational and error text plus session information; only this assembly sets them.
 */
namespace Fenvato.TravelData
{
	public class ChangeWorkAreaResponse
	{
		public string InformationalText { get; internal set; }
		public string ErrorText { get; internal set; }
		public SessionInformation SessionInformation { get; internal set; }
	}
}
