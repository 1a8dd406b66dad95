/*
 * Turns each low-cost-fare routing into an OTM search criteria segment and stores the segments, in
 * input order, on the offers search query. PerformConversion loops over the routings, and
 * CreateOTMSearchCriteriaSegment maps the departure date and the origin and destination codes into
 * typed fields. Values with no typed slot travel as child elements of an "Any" XElement converted
 * to an XmlElement: date, passenger count and location XML on the segment, and the per-routing
 * search flags, built by the modifiers helper, on its detail.
 */
using Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions;
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.Search;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Xml.Linq;
namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Shop.Request
{ 
	internal class LowCostFareAirAvailabilitySearchsOTMSearchCriteriaSegmentsAdapter
	{
		/// <summary>
		/// Routings must not be null, since the foreach would throw; an empty collection yields an
		/// empty segment array.
		/// </summary>
		internal static void PerformConversion(Collection<AirAvailabilitySearch> routings, ref OffersSearchQuery request)
		{
			var lowCostFareAirAvailabilitySearchsOTMSearchCriteriaSegmentsList = new List<SearchCriteriaSegment>();

			foreach (var routing in routings)
			{
				var OTMSearchCriteriaSegmentInstance = CreateOTMSearchCriteriaSegment(routing);

				lowCostFareAirAvailabilitySearchsOTMSearchCriteriaSegmentsList.Add(OTMSearchCriteriaSegmentInstance);
			}

			// Replaces any segment array already on the request rather than appending to it, so
			// this call must carry every routing at once.
			request.SearchCriteriaSegment = lowCostFareAirAvailabilitySearchsOTMSearchCriteriaSegmentsList.ToArray();
		}

		private static SearchCriteriaSegment CreateOTMSearchCriteriaSegment(AirAvailabilitySearch routing)
		{
			// The modifiers detail is built first, then attached to the segment below.
			var generalSearchModifiersAir = CreateOTMGeneralSearchModifiersAir_DetailForSearchCriteriaSegment(routing);
            var anyElement = new XElement("Any");
            // The "s" format gives a sortable date-time with no zone offset, for example
            // 2024-05-01T08:30:00.
            anyElement.Add(new XElement("DepartureDate", routing.DepartureDate.ToString("s")));
            anyElement.Add(new XElement("NumberOfPassengers", routing.NumberOfPassengers.ToString()));

            anyElement.Add(routing.Origin.IataLocationXelement("Origin"));
            anyElement.Add(routing.Destination.IataLocationXelement("Destination"));

            // Same tick count with Kind set to Utc, so the clock reading is kept unchanged and
            // only labelled UTC, not shifted from local time.
            var date = new System.DateTime(routing.DepartureDate.Ticks, System.DateTimeKind.Utc);

            return new SearchCriteriaSegment()
			{
				departureDate = date,
				departureTime = date,
				From = new FromTo
				{
					Value = routing.Origin?.Code
                },
				To = new FromTo
				{
					Value = routing.Destination?.Code
                },
				GeneralSearchModifiersAirSubGrp = generalSearchModifiersAir,
                ExtensionPoint = new ExtensionPoint
                {
                    Any = new System.Xml.XmlElement[] { anyElement.GetXmlElement() }
                }
				
			};
		}

		/// <summary>
		/// Only the ground-transport choice maps to typed fields; every other flag goes into the
		/// summary extension as one child element per flag.
		/// </summary>
		private static GeneralSearchModifiersAir_Detail CreateOTMGeneralSearchModifiersAir_DetailForSearchCriteriaSegment(AirAvailabilitySearch routing)
		{
            var anyElement = new XElement("Any");
            anyElement.Add(new XElement("AllowCabinDowngradeForLowCostFareSearch", routing.AllowCabinDowngradeForLowCostFareSearch));
            anyElement.Add(new XElement("AllowFactoryToDetermineCityOrAirportForDestination", routing.AllowFactoryToDetermineCityOrAirportForDestination));
            anyElement.Add(new XElement("AllowFactoryToDetermineCityOrAirportForOrigin", routing.AllowFactoryToDetermineCityOrAirportForOrigin));
            // The three indicator values go through CharString, while the plain flags and numbers
            // use XElement's default text conversion.
            anyElement.Add(new XElement("AllowFwdBwdSearch", routing.AllowFwdBwdSearch.CharString()));
            anyElement.Add(new XElement("AllowSimilarClass", routing.AllowSimilarClass));
            anyElement.Add(new XElement("ExcludeCodeShareMarketingFlightOptions", routing.ExcludeCodeShareMarketingFlightOptions));
            anyElement.Add(new XElement("ExcludeOpenJaw", routing.ExcludeOpenJaw));
            anyElement.Add(new XElement("ExpandDestination", routing.ExpandDestination));
            anyElement.Add(new XElement("ExpandOrigin", routing.ExpandOrigin));
            anyElement.Add(new XElement("FareDisplayLineNumber", routing.FareDisplayLineNumber));
            anyElement.Add(new XElement("IgnoreTravelScreenPreferences", routing.IgnoreTravelScreenPreferences));
            anyElement.Add(new XElement("OverrideConnectionGroundTime", routing.OverrideConnectionGroundTime));
            anyElement.Add(new XElement("RailIndicator", routing.RailIndicator.CharString()));
            anyElement.Add(new XElement("SegmentsToRetieve", routing.SegmentsToRetieve));
            anyElement.Add(new XElement("SortOrder", routing.SortOrder));
            // The "c" format writes a TimeSpan as [-][d.]hh:mm:ss[.fffffff], for example 01:30:00;
            // a null value leaves an empty Time element.
            anyElement.Add(new XElement("Time", routing.Time?.ToString("c")));
            anyElement.Add(new XElement("TimeWindowEnd", routing.TimeWindowEnd?.ToString("c")));
            anyElement.Add(new XElement("TimeWindowStart", routing.TimeWindowStart?.ToString("c")));
            anyElement.Add(new XElement("UsePreferredTime", routing.UsePreferredTime));
            anyElement.Add(new XElement("WaitListIndicator", routing.WaitListIndicator.CharString()));
            anyElement.Add(new XElement("WidenSearch", routing.WidenSearch));


            return new GeneralSearchModifiersAir_Detail 
			{
                excludeGroundSpecified = routing.ExcludeTransportationType != Fenvato.TravelData.ExcludeTransportationType.Default,
                excludeGround = routing.ExcludeTransportationType == Fenvato.TravelData.ExcludeTransportationType.OnlyIncludeGround
                    ? ExcludeGroundType_Enum.Include
                    : ExcludeGroundType_Enum.Exclude,
                ExtensionPoint_Summary = new ExtensionPoint
                {
                    Any = new System.Xml.XmlElement[] { anyElement.GetXmlElement() }
                }
			};
		}
	}
}
