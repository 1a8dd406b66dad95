using System;

namespace Fenvato.SmartpointClient.Helpers.Interfaces
{
	/// <summary>
	/// A helper interface for SmartpointBookingHelper functionality.
	/// </summary>
	public interface ISmartpointBookingHelper
	{
		void RefreshCurrentBookingFileInSmartpoint();
		void AddMessageInTerminal(string message);
		/// <summary>
		/// Runs the action on the desktop's own thread, needed for work that touches its UI.
		/// </summary>
		void ExecuteInSmartpointThread(Action action);
	}
}
