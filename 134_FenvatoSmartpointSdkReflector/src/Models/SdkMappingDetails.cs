using Microsoft.WindowsAzure.Storage.Table;

namespace Fenvato.Smartpoint.SdkReflector.Models
{
    /// <summary>
    /// This class is mainly used to obtain the information from the Azure Callout Table to map implemented sdk methods to spng methods
    /// </summary>
    public class SdkMappingDetails : TableEntity
    {
        /// <summary>
        /// Lookup key in "Class.Method" form, matched exactly against MethodDetails ids.
        /// </summary>
        public string SpngMappingID { get; set; }

        public string SpngMappingClassName { get; set; }

        public string SpngMappingMethodName { get; set; }

        /// <summary>
        /// Read from the table but not used by the lookup in MethodDetails.
        /// </summary>
        public string SpngMappingType { get; set; }
    }
}
