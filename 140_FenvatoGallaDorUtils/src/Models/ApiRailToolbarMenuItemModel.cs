using System.Collections.Generic;

namespace Fenvato.GallaDor.Utils.Models
{
    /// <summary>
    /// Api Rail Toolbar Menu Item Model
    /// </summary>
    public class ApiRailToolbarMenuItemModel
    {
        /// <summary>
        /// Gets or sets the api method.
        /// </summary>
        /// <value>
        /// The method.
        /// </value>
        public string InvokeMethod { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public Dictionary<string, object> Parameters { get; set; }
    }
}
