namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents Remark information
    /// </summary>
    public class Remark
    {

        /// <summary>
        /// Gets / sets the Remark key
        /// </summary>
        /// <value>Remark key</value>
        public string Key { get; set; }

        /// <summary>
        /// Gets / sets the Remark value
        /// </summary>
        /// <value>Remark value</value>
        public string Value { get; set; }
    }
}
