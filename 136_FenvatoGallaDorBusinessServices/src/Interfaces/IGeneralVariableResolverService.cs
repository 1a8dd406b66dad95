using System;
using System.Linq;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Business.Services;

namespace Fenvato.GallaDor.Business.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Business.Services.GeneralVariableResolverService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IGeneralVariableResolverService
    {
        string EscapingDashDateText { get; }

        string ResolveText(string text, object context = null);

        /// <summary>Builds a one-line summary of an air segment. Any other segment type gives an empty string. Example: segment 3, carrier XX, flight 123, class Y, departing 05 Mar at 09:30 from AAA, arriving BBB on 06 Mar at 01:10, fare basis YOW gives "3.XX 123 Y 05MAR AAA BBB 0930 #0110 YOW".</summary>
        string GetSegmentDescription(Fenvato.TravelData.Segment segment, int segmentNumber = 0);
    }
}
