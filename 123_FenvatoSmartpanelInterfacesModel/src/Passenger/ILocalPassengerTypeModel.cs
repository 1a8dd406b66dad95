namespace Fenvato.Smartpanel.Interfaces.Models.Passenger
{
    /// <summary>
    /// One passenger type choice, code and description.
    /// </summary>
    public interface ILocalPassengerTypeModel
    {
        /// <summary>
        /// Gets or sets the PTC.
        /// </summary>
        string Code { get; set; }

        /// <summary>
        /// Gets or sets the pax Descriptions.
        /// </summary>
        string Description { get; set; }
    }
}
