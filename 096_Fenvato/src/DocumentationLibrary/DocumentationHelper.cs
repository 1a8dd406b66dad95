/*
 * Builds a delete-group remark for the current Elsavan or Apollo connection and sends it as a
 * booking-file transaction. It also turns airfare search criteria, segments and persons into a
 * LowCostFareSearch. Both methods read the same shared connection from
 * UIHelper.Instance.CurrentTEControl. For delete-group remarks, the group text's prefix decides
 * the remark's shape and the closing tab stop character. For the fare search, segment details are
 * then refreshed through a non-public SearchItinerary method found by reflection.
 */
namespace Fenvato.DocumentationLibrary
{
    using System.Text.RegularExpressions;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.FocalpointShopping.Helpers;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Stateless helper; both methods are static and depend on the connection currently selected in
    /// the UI.
    /// </summary>
    public class DocumentationHelper
    {
        /// <summary>
        /// Same character as the literal that ends each Elsavan remark built in
        /// SendDeleteGroupRemark.
        /// </summary>
        public const string TabStopCharacterElsavan = "·";
        /// <summary>
        /// Same character as the literal that ends each Apollo remark built in
        /// SendDeleteGroupRemark.
        /// </summary>
        public const string TabStopCharacterApollo = "?";

        /// <summary>
        /// Deletes the specified group.
        /// </summary>
        /// <param name="group">The group.</param>
        public static void SendDeleteGroupRemark(string group)
        {
            BookingFileRemark remark = null;
            ElsavanDesktopFactory communicationFactory = null;
            Match match;
            // Only Elsavan and Apollo connections build a remark; any other GDS leaves remark null
            // and nothing is sent.
            if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Elsavan)
            {
                // Groups starting with "NP." become general remarks.
                match = Regex.Match(group, @"^NP\..*$");
                if (match.Success)
                {
                    // The optional capture is "C*" or "H*", or one or two letters, and must be
                    // followed by "*". For example, "NP.AB*TEXT" captures "AB", so the remark
                    // begins "AB*>". With "NP.TEXT" nothing is captured and the remark begins
                    // "*>".
                    match = Regex.Match(group, @"^NP\.(?:((?:(?:C|H)\*)|(?:[a-zA-Z]{1,2}))\*)?(.*)$");
                    if (match.Success)
                    {
                        remark = new BookingFileRemark(match.Groups[1].Value + "*>" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "·");
                        remark.RemarkType = RemarkType.General;
                    }
                    else
                    {
                        remark = new BookingFileRemark(">" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "·");
                        remark.RemarkType = RemarkType.General;
                    }
                }

                // This is not an else branch, but a group cannot start with both "NP." and "DI.",
                // so at most one of the two remarks is built.
                match = Regex.Match(group, @"^DI\..*$");
                if (match.Success)
                {
                    // DI. groups go out as an FT remark rather than a general remark, ending with
                    // the Elsavan tab stop character.
                    remark = new BookingFileRemark("FT", ">" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "·");
                }
            }
            else if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == Gds.Apollo)
            {
                // On Apollo, groups starting with "¤:5" become general remarks.
                match = Regex.Match(group, @"^¤:5.*$");
                if (match.Success)
                {
                    // Only the second capture, a letter before "/", is used. For example,
                    // "¤:5A¤B/TEXT" gives group 2 "B" and a remark starting "B/>". Without that
                    // part, the remark starts "/>".
                    match = Regex.Match(group, @"^¤:5(?:([a-zA-Z])¤)?(?:([a-zA-Z])/)?(.*)$");
                    if (match.Success)
                    {
                        remark = new BookingFileRemark(match.Groups[2].Value + "/>" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "?");
                        remark.RemarkType = RemarkType.General;
                    }
                    else
                    {
                        remark = new BookingFileRemark(">" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "?");
                        remark.RemarkType = RemarkType.General;
                    }
                }

                // "T-" groups go out as a T remark and end with the Apollo tab stop character.
                match = Regex.Match(group, @"^T-.*$");
                if (match.Success)
                {
                    remark = new BookingFileRemark("T", ">" + string.Format(Properties.Resources.DELETE_GROUP_FORMAT, group) + "?");
                }
            }

            if (remark != null)
            {
                // The remark is sent only when the factory is a ElsavanDesktopFactory; otherwise
                // the call does nothing.
                communicationFactory = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;

                if (communicationFactory != null)
                {
                    // Clearing, adding and sending run in this order, so the request is built from
                    // a fresh transaction that holds this single remark.
                    communicationFactory.ClearTransaction();
                    communicationFactory.AddNodeToTransaction<BookingFileRemark>(remark, TransactionAction.Add);
                    communicationFactory.SendTransactionRequest();
                }
            }
        }

        /// <summary>
        /// Converts To LowCostFareSearch.
        /// </summary>
        /// <param name="searchCriteria">The search criteria.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="persons">The persons.</param>
        /// <returns></returns>
        public static LowCostFareSearch ConvertToLowCostFareSearch(AirfareSearchCriteria searchCriteria, System.Collections.ObjectModel.Collection<AirSegment> segments, System.Collections.ObjectModel.Collection<Person> persons)
        {
            // Copies the search criteria field by field into a new search, with one routing leg
            // per segment.
            LowCostFareSearch result = new LowCostFareSearch();
            foreach (AirSegment s in segments)
            {
                // Every leg widens its search and carries the full passenger count. For example, 2
                // segments and 3 persons give two legs of 3 passengers each.
                AirAvailabilitySearch seg = new AirAvailabilitySearch(s.Origin.Code, s.Destination.Code, s.StartDateTime);
                seg.WidenSearch = true;
                result.Routing.Add(seg);
                // Setting this after Add still applies, because the list holds the same object.
                seg.NumberOfPassengers = persons.Count;
            }

            result.IncludePublishedFares = searchCriteria.IncludePublishedFares;
            result.IncludeAgencyPrivateFares = searchCriteria.IncludeAgencyPrivateFares;
            result.IncludeAirlinePrivateFares = searchCriteria.IncludeAirlinePrivateFares;
            result.PrivateFareAccountCode = searchCriteria.PrivateFareAccountCode;
            result.PrivateFarePcc = searchCriteria.PrivateFarePcc;
            result.IncludeAllFaresInclusiveNetFares = searchCriteria.IncludeAllFaresInclusiveNetFares;
            result.IncludeOnlyFaresWithAccountCodeMatch = searchCriteria.IncludeOnlyFaresWithAccountCodeMatch;

            // Person objects are added as they are, not rebuilt.
            foreach (Person p in persons)
            {
                result.Passengers.Add(p);
            }

            result.AllowedFarePenaltyPercentage = searchCriteria.AllowedFarePenaltyPercentage;
            result.PlatingCarrier = searchCriteria.PlatingCarrier;
            result.ExemptAllTaxes = searchCriteria.ExemptAllTaxes;

            // Tax codes are copied one by one into the result's own collection.
            foreach (string s in searchCriteria.ExemptTaxCodes)
            {
                result.ExemptTaxCodes.Add(s);
            }

            result.DisallowAdvancePurchaseRestrictions = searchCriteria.DisallowAdvancePurchaseRestrictions;
            result.DisallowFaresWithRestrictions = searchCriteria.DisallowFaresWithRestrictions;

            // The itinerary is built from the finished search, the current booking file info and
            // the same segments.
            var serachItinerary = new SearchItinerary(result, PnrHelper.Instance.RetrieveCurrentBookingFileInfo(), segments, false);
            if (serachItinerary != null)
            {
                var gds = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.TypeString;
                // The method is looked up by name as a non-public instance method. If no such
                // method exists, GetMethod returns null and the Invoke call throws. Any exception
                // thrown inside the method arrives wrapped in a TargetInvocationException.
                serachItinerary.GetType().GetMethod(@"UpdateSegmentDetails", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(
                    serachItinerary,
                    new object[] { UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory, segments, gds });
            }

            // The search is returned after the reflective update, so whatever that update changes
            // on shared objects is already done.
            return result;
        }
    }
}
