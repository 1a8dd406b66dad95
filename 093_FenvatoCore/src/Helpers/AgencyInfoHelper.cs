using Fenvato.Core.Domain;

namespace Fenvato.Core.Helpers
{
	/// <summary>
	/// Agency Data 2P
	/// </summary>
	public static class AgencyInfoHelper
	{
		/// <summary>
		/// Agency 2P Info
		/// </summary>
		public static AgencyInfo AgencyInfo { get; set; }
	}
}
