/*
 * Plain data holder for three string values, read-only outside this assembly.
 */
namespace Fenvato.Smartpoint.Helpers
{
    public class GtidInformation
    {
        /// <summary>
        /// Setters are internal, so only code in this assembly can assign them.
        /// </summary>
        public string Gtid { get; internal set; }
        public string Pcc { get; internal set; }
        public string City { get; internal set; }
    }
}
