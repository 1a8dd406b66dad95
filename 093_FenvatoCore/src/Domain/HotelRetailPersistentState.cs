using Fenvato.Core.Helpers;

namespace Fenvato.Core.Domain
{
	/// <summary>
	/// Used to store user settings and view state between sessions in a file
	/// </summary>
	public class HotelRetailPersistentState
	{
		/// <summary>
		/// Stored between sessions, so renaming it changes the saved format.
		/// </summary>
		public bool HotelRetailEnabled { get; set; }
	}
}
