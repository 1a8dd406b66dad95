namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for name
    /// </summary>
    public class Name
    {
        /// <summary>
        /// Holds title of passenger (If adult Mr,Mrs or Miss, If child previous name)
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Heldss first name of passenger
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Holds last name of passenger
        /// </summary>
        public string LastName { get; set; }
    }
}
