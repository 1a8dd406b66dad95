/*
 * Collects starting values for a hotel search from a booking. These are the city, stay dates and
 * adult count from an air segment and the one after it, plus rate access codes and rate categories
 * parsed from hotel remarks, plus default rate access codes filled by the policy helper. The
 * four-argument constructor loads everything at once, reading segment values only when a segment
 * is given. The parameterless constructor leaves every property unset so the internal loaders can
 * be called one by one. All results land in the internal properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpanel.Core.Helpers
{
    public class HotelSearchCommon
    {
        internal string IataLocationCode { get; set; }

        /// <summary>
        /// The numbered rate access code slots are filled in order by SetRateCodeFields. Slots with
        /// no code stay null.
        /// </summary>
        internal string RateAccessCode1 { get; set; }

        internal string RateAccessCode2 { get; set; }

        internal string RateAccessCode3 { get; set; }

        internal string RateAccessCode4 { get; set; }

        internal List<string> DefaultRateAccessCodes { get; set; }

        /// <summary>
        /// Up to three converted category codes are filled in order by SetRateCategoryFields.
        /// </summary>
        internal string RateCategory1 { get; set; }

        internal string RateCategory2 { get; set; }

        internal string RateCategory3 { get; set; }

        internal int AdultNumber { get; set; }

        /// <summary>
        /// StartDate and EndDate are null when no usable date could be derived.
        /// </summary>
        internal DateTime? StartDate { get; set; }

        internal DateTime? EndDate { get; set; }

        private BookingFile BookingFile { get; set; }

        private Segment Segment { get; set; }

        private Segment NextSegment { get; set; }

        private HotelSearchViewModel HotelSearchViewModel { get; set; }

        public HotelSearchCommon(BookingFile bookingFile, Segment segment, Segment nextSegment, HotelSearchViewModel hotelSearchViewModel)
        {
            Segment = segment;
            NextSegment = nextSegment;
            BookingFile = bookingFile;
            HotelSearchViewModel = hotelSearchViewModel;

            if (segment != null)
            {
                LoadSegmentValues();
            }

            // The three loaders do not depend on each other. Codes and categories read only
            // BookingFile remarks, and defaults come only from the policy helper.
            LoadRateCodes();
            LoadDefaultRateCodes();
            LoadRateCategories();
        }

        public HotelSearchCommon()
        {
        }

        /// <summary>
        /// Requires Segment to be set. Only a runtime type exactly equal to OpenAirSegment or
        /// AirSegment supplies values. Any other type, including a derived one, keeps the defaults:
        /// no location code, MinValue dates and one adult.
        /// </summary>
        internal void LoadSegmentValues()
        {
            IataLocation destination = null;
            DateTime startDate = DateTime.MinValue;
            DateTime endDate = DateTime.MinValue;
            int numberAdults = 1;

            if (Segment.GetType().Equals(typeof(OpenAirSegment)))
            {
                var openAirSegment = (OpenAirSegment)Segment;
                destination = openAirSegment.Destination;
                startDate = openAirSegment.StartDateTime;
                endDate = openAirSegment.EndDateTime;
                numberAdults = openAirSegment.NumberOfSeats;
            }
            else if (Segment.GetType().Equals(typeof(AirSegment)))
            {
                var airSegment = (AirSegment)Segment;
                destination = airSegment.Destination;
                endDate = airSegment.EndDateTime;
                startDate = airSegment.StartDateTime;
                numberAdults = airSegment.NumberOfSeats;
            }

            if (destination != null)
            {
                IataLocationCode = destination.Code;
            }

            // The stay starts when this segment ends, e.g. a flight landing at 14:00 on the 3rd
            // gives StartDate 14:00 on the 3rd.
            StartDate = endDate;

            if (NextSegment != null)
            {
                // The stay ends when the next segment starts. Without a next segment, EndDate
                // keeps its current value, which is null on a fresh instance.
                EndDate = NextSegment.StartDateTime;
            }

            // A missing end time falls back to the segment's start time. When that is also
            // MinValue, StartDate becomes null.
            if (StartDate.Equals(DateTime.MinValue))
            {
                if (!startDate.Equals(DateTime.MinValue))
                {
                    StartDate = startDate;
                }
                else
                {
                    StartDate = null;
                }
            }

            // A next segment starting at MinValue counts as having no date.
            if (EndDate.Equals(DateTime.MinValue))
            {
                EndDate = null;
            }

            AdultNumber = numberAdults;
        }

        /// <summary>
        /// Only remarks in categories H, HH or H* whose text matches the configured pattern count.
        /// With no pattern configured, nothing is loaded. The two-second timeout makes a runaway
        /// match throw RegexMatchTimeoutException instead of hanging.
        /// </summary>
        internal void LoadRateCategories()
        {
            if (BookingFile != null && BookingFile.Remarks != null)
            {
                var rateCategoryPattern = Properties.Settings.Default.HotelRateCategoryPattern;

                if (!string.IsNullOrEmpty(rateCategoryPattern))
                {
                    var categories = new List<string> { "H", "HH", "H*" };
                    var rateCategoryRegex = new Regex(rateCategoryPattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2.0));
                    var rateCategoryList = BookingFile.Remarks.Where(r => categories.Contains(r.Category) && rateCategoryRegex.IsMatch(r.Text)).ToList();

                    if (rateCategoryList.Any())
                    {
                        List<string> rateCategories;
                        // A single matching remark may list several categories in capture group 1,
                        // joined by the configured separator, e.g. a capture A/B with separator /
                        // gives A and B. With several remarks, the first three each contribute
                        // their whole group 1.
                        if (rateCategoryList.Count() == 1)
                        {
                            rateCategories = rateCategoryRegex.Match(rateCategoryList.First().Text).Groups[1].Value.Split(Properties.Settings.Default.PatternSeparatorChar).ToList();
                        }
                        else
                        {
                            rateCategories = rateCategoryList.Take(3).Select(m => rateCategoryRegex.Match(m.Text).Groups[1].ToString()).ToList();
                        }

                        if (rateCategories.Any())
                        {
                            SetRateCategoryFields(rateCategories);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as LoadRateCategories, but for rate access codes, and up to four remarks are
        /// used when several match.
        /// </summary>
        internal void LoadRateCodes()
        {
            if (BookingFile != null && BookingFile.Remarks != null)
            {
                var rateCodePattern = Properties.Settings.Default.HotelRateCodePattern;

                if (!string.IsNullOrEmpty(rateCodePattern))
                {
                    var categories = new List<string> { "H", "HH", "H*" };
                    var ratCodeRegex = new Regex(rateCodePattern, RegexOptions.IgnoreCase, TimeSpan.FromSeconds(2.0));
                    var rateCodeList = BookingFile.Remarks.Where(r => categories.Contains(r.Category) && ratCodeRegex.IsMatch(r.Text)).ToList();

                    if (rateCodeList.Any())
                    {
                        List<string> rateCodes;
                        if (rateCodeList.Count() == 1)
                        {
                            // A single remark can yield more than four codes here;
                            // SetRateCodeFields keeps only the first four.
                            rateCodes = ratCodeRegex.Match(rateCodeList.First().Text).Groups[1].Value.Split(Properties.Settings.Default.PatternSeparatorChar).ToList();
                        }
                        else
                        {
                            rateCodes = rateCodeList.Take(4).Select(m => ratCodeRegex.Match(m.Text).Groups[1].ToString()).ToList();
                        }

                        if (rateCodes.Any())
                        {
                            SetRateCodeFields(rateCodes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The policy helper fills the list it is given, and a copy of that list is stored.
        /// </summary>
        internal void LoadDefaultRateCodes()
        {
            var defaultRateAccessCodes = new List<string>();

            PolicyIntegrationHelper.Instance.SetHotelPolicies(defaultRateAccessCodes);
            DefaultRateAccessCodes = new List<string>(defaultRateAccessCodes);
        }

        /// <summary>
        /// Assigns items to the numbered slots in list order. Items past the fourth are ignored,
        /// and slots with no matching item keep their previous value, e.g. two codes fill slots 1
        /// and 2 only.
        /// </summary>
        internal void SetRateCodeFields(List<string> rateCodes)
        {
            if (rateCodes.Any())
            {
                int rateCodeCount = 0;
                rateCodes.ForEach(r =>
                {
                    rateCodeCount++;
                    switch (rateCodeCount)
                    {
                        case 1:
                            RateAccessCode1 = r;
                            break;

                        case 2:
                            RateAccessCode2 = r;
                            break;

                        case 3:
                            RateAccessCode3 = r;
                            break;

                        case 4:
                            RateAccessCode4 = r;
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Same slot scheme with three slots. Each raw value passes through the travel data
        /// converter before it is stored.
        /// </summary>
        internal void SetRateCategoryFields(List<string> rateCategories)
        {
            if (rateCategories.Any())
            {
                int rateCategoryCount = 0;
                rateCategories.ForEach(r =>
                {
                    rateCategoryCount++;
                    switch (rateCategoryCount)
                    {
                        case 1:
                            RateCategory1 = Fenvato.TravelData.Helpers.Converters.GetRateCategoryCode(r);
                            break;
                        case 2:
                            RateCategory2 = Fenvato.TravelData.Helpers.Converters.GetRateCategoryCode(r);
                            break;

                        case 3:
                            RateCategory3 = Fenvato.TravelData.Helpers.Converters.GetRateCategoryCode(r);
                            break;
                    }
                });
            }
        }
    }
}
