/*
 * Data classes shaped after a JSON route response. The root holds authentication, status and trace
 * fields plus a list of resource sets. ActualStart and ActualEnd each hold a geometry type string
 * and a list of coordinate numbers.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// This class was generated using "Paste special" of the sample JSON response given here: http://msdn.microsoft.com/en-us/library/hh813878.aspx
    ///</summary>
    ///https://jsonutils.com/

    #region Root
    public class RawBingRouteResult
    {
        public string authenticationResultCode { get; set; }
        public string brandLogoUri { get; set; }
        public string copyright { get; set; }
        /// <summary>
        /// This list has no initializer, so it stays null unless a deserializer or a caller sets
        /// it.
        /// </summary>
        public List<ResourceSet> resourceSets { get; set; }
        public int statusCode { get; set; }
        public string statusDescription { get; set; }
        public string traceId { get; set; }
    }
    #endregion

    #region A

    public class ActualEnd
    {
        public string type { get; set; }
        public List<double> coordinates { get; set; }
    }

    public class ActualStart
    {
        public string type { get; set; }
        public List<double> coordinates { get; set; }
    }
    #endregion
}
