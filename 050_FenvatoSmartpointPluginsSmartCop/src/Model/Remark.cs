using System.Linq;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Model
{
    /// <summary>
    /// Model class for holding remarks from PNR
    /// </summary>
    public class Remark
    {
        /// <summary>
        /// Set or Get content of remark
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Set or Get catagory of remark
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// Set or Get segment id of remark
        /// </summary>
        public string SegmentId { get; set; }
    }
}
