namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Fenvato.Rail.RCH;

    /// <summary>
    /// The passenger name
    /// </summary>
    public interface IPassengerName
    {
        /// <summary>
        /// Name prefix.
        /// </summary>
        string NamePrefix { get; set; }

        /// <summary>
        /// First name
        /// </summary>
        string GivenName { get; set; }

        // Last name
        string Surname { get; set; }

        /// <summary>
        /// Middle name.
        /// </summary>
        string MiddleName { get; set; }
    }
}
