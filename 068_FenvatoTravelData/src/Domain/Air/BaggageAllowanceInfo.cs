/*
 * Describes one baggage allowance entry: carrier, origin and destination, references to a fare and
 * a segment, service codes, a name and a passenger type, plus three lists of details, text and
 * links. The lists use the same pairing of private List and public ReadOnlyCollection through a
 * shared helper, so outside code adds to them through the Add methods, each with a limit of 400,
 * and gets problems back as a returned string. The batch overloads for details and text reuse the
 * single-item methods one item at a time, while the batch URL overload adds the range in one call.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class BaggageAllowanceInfo
    {
        /// <summary>
        /// Three field pairs: each List is written by the Add methods, and the matching
        /// ReadOnlyCollection is what callers read.
        /// </summary>
        private ReadOnlyCollection<BaggageDetail> _readOnlyBaggageDetails;
        private List<BaggageDetail> _underlyingBaggageDetails;
        private ReadOnlyCollection<TextInfo> _readOnlyTextInfos;
        private List<TextInfo> _underlyingTextInfos;
        private ReadOnlyCollection<UrlInfo> _readOnlyUrlInfos;
        private List<UrlInfo> _underlyingUrlInfos;

        private List<BaggageDetail> UnderlyingBaggageDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageDetails, ref _readOnlyBaggageDetails);
                return _underlyingBaggageDetails;
            }
        }

        private List<TextInfo> UnderlyingTextInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextInfos, ref _readOnlyTextInfos);
                return _underlyingTextInfos;
            }
        }

        private List<UrlInfo> UnderlyingUrlInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrlInfos, ref _readOnlyUrlInfos);
                return _underlyingUrlInfos;
            }
        }

        public ReadOnlyCollection<BaggageDetail> BaggageDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBaggageDetails, ref _readOnlyBaggageDetails);
                return _readOnlyBaggageDetails;
            }
        }

        /// <summary>
        /// Carrier, origin, destination, fare reference and traveler type have internal setters,
        /// while service group, segment reference, sub-code and name can be set by any caller.
        /// </summary>
        public string CarrierCode { get; internal set; }
        public IataLocation Destination { get; internal set; }
        public string FareInfoReference { get; internal set; }
        public IataLocation Origin { get; internal set; }
        public ServiceGroup ServiceGroup { get; set; }
        public string SegmentReference { get; set; }
        public string ServiceSubCode { get; set; }
        public string Name { get; set; }

        public ReadOnlyCollection<TextInfo> TextInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTextInfos, ref _readOnlyTextInfos);
                return _readOnlyTextInfos;
            }
        }

        public PassengerType? TravelerType { get; internal set; }

        public ReadOnlyCollection<UrlInfo> UrlInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingUrlInfos, ref _readOnlyUrlInfos);
                return _readOnlyUrlInfos;
            }
        }

        /// <summary>
        /// Null is rejected, then the count check runs with 1 adding and a limit of 400. The detail
        /// is stored only when the returned error is null or empty.
        /// </summary>
        public string AddBaggageDetail(BaggageDetail baggageDetail)
        {
            Verify.ArgumentIsNotNull("baggageDetail", baggageDetail);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageDetails, string.Empty, "BaggageDetail", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingBaggageDetails.Add(baggageDetail);
            }

            return error;
        }

        /// <summary>
        /// Checks the whole batch against the limit first, then feeds each item through the single
        /// overload, which null-checks and counts it again. Only the batch check's error string is
        /// returned; the per-item results are not.
        /// </summary>
        public string AddBaggageDetail(ICollection<BaggageDetail> baggageDetails)
        {
            Verify.ArgumentIsNotNull("baggageDetails", baggageDetails);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingBaggageDetails, string.Empty, "BaggageDetail", baggageDetails.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                foreach (var detail in baggageDetails)
                {
                    AddBaggageDetail(detail);
                }
            }

            return error;
        }

        /// <summary>
        /// Same single-item flow as AddBaggageDetail, applied to the text list.
        /// </summary>
        public string AddTextInfo(TextInfo textinfo)
        {
            Verify.ArgumentIsNotNull("textinfo", textinfo);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextInfos, string.Empty, "TextInfo", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingTextInfos.Add(textinfo);
            }

            return error;
        }

        /// <summary>
        /// Same two-stage flow as the detail batch: the batch count is checked first, then each
        /// item goes through AddTextInfo.
        /// </summary>
        public string AddTextInfo(ICollection<TextInfo> textInfos)
        {
            Verify.ArgumentIsNotNull("textInfos", textInfos);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingTextInfos, string.Empty, "TextInfo", textInfos.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                foreach (var info in textInfos)
                {
                    AddTextInfo(info);
                }
            }

            return error;
        }

        /// <summary>
        /// Null is rejected, then the count check runs; the link is added only on a null or empty
        /// result.
        /// </summary>
        public string AddUrlInfo(UrlInfo urlInfo)
        {
            Verify.ArgumentIsNotNull("urlInfo", urlInfo);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingUrlInfos, string.Empty, "UrlInfo", 1, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingUrlInfos.Add(urlInfo);
            }
            return error;
        }

        /// <summary>
        /// Unlike the other batch methods here, URLs go in with one AddRange, so items are not
        /// null-checked one by one and the count check runs only once.
        /// </summary>
        public string AddUrlInfo(ICollection<UrlInfo> urlInfos)
        {
            Verify.ArgumentIsNotNull("urlInfos", urlInfos);
            var error = ValidationHelper.ValidateMaximumInCollection(UnderlyingUrlInfos, string.Empty, "UrlInfo", urlInfos.Count, 400);

            if (string.IsNullOrEmpty(error))
            {
                UnderlyingUrlInfos.AddRange(urlInfos);
            }

            return error;
        }
    }
}
