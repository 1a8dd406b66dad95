namespace Fenvato.Common.Controls.AncillaryServices
{
	/// <summary>
	/// Defines the fee application information.
	/// </summary>
	public class FeeApplication
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FeeApplication"/> class.
		/// </summary>
		public FeeApplication()
		{
		}

		/// <summary>
		/// Gets or sets the fee application type.
		/// </summary>
		public FeeApplicationType? FeeApplicationType { get; set; }

		/// <summary>
		/// Gets or sets the fee.
		/// </summary>
		public string FeeValue { get; set; }
	}
}
