namespace Fenvato.Marketplace.Client.App.Controls
{
	/// <summary>
	/// The mode of search that should be displayed by the search component. Relates to responsiveness of the search - does not affect static values to
	/// search against - that should be supplied by a custom search.
	/// </summary>
	public enum SearchMode
	{
		/// <summary>
		/// Done as soon as typing happens in the mode.
		/// </summary>
		Instant = 0,

		/// <summary>
		/// Search is done with a delay after typing is done.
		/// </summary>
		Delayed = 1,
	}

}
