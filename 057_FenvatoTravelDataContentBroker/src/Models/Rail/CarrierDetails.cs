namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
	using System;
    /// <summary>
    /// Model to label airlines i.e. "AF" or "Air France"
    /// </summary>
    [Serializable]
    public class CarrierDetails
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="CarrierDetails" /> class.
		/// </summary>
		/// <param name="description">The description.</param>
		/// <param name="code">The code.</param>
		public CarrierDetails(string description, string Code)
		{
			// The constructor argument named Code fills the property of the same name through
			// this.
			this.Description = description;
			this.Code = Code;
		}
		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>
		/// The description.
		/// </value>
        public string Description { get; set; }

		/// <summary>
		/// Gets or sets the code.
		/// </summary>
		/// <value>
		/// The code.
		/// </value>
        public string Code { get; set; }

    }
}
