/*
 * Holds the bindable display state of one hotel entry and derives search-highlighted text, a
 * caption and rate-availability flags from it. Every settable property follows the same pattern.
 * The setter returns early when the new value equals the stored one. Otherwise it stores the value
 * and raises change notifications through the Caliburn.Micro base class, first for each computed
 * property that reads it and then for itself. The computed properties keep no fields of their own,
 * so a bound view only refreshes them when a setter they depend on names them. Copy pulls part of
 * another instance's state through these setters, so each changed value notifies.
 */
namespace Fenvato.Controls.Models
{
    using System;
    using Fenvato.Controls.Models.Entities;
    using Fenvato.Core.Domain;
    using Fenvato.Core.Interfaces;

    public class HotelInfoDisplayModel : Caliburn.Micro.PropertyChangedBase
    {
        /// <summary>
        /// These markers are wrapped around each case-insensitive match of SearchedText in the
        /// Formatted* properties. Both are five characters long, and the search loops add their
        /// Length to skip past text already tagged.
        /// </summary>
        private const string TagStart = "|~S~|";

        private const string TagEnd = "|~E~|";

        /// <summary>
        /// This is the search term that drives highlighting. Null, empty or whitespace-only text
        /// means no markers are inserted.
        /// </summary>
        private string searchedText;

        private IHotelIdentifier hotelIdentifier;

        private Chain chain;

        private bool isVisible;

        private string currency;

        private string hotelId;

        private bool hasWiFi;

        private bool isBreakfastIncluded;

        private bool hasAirportShuttle;

        private bool onlyRefundableRates;

        private bool canBeShown;

        private int lineNumber;

        private LocationInfo location;

        private RatingInfoDisplayModel rating;

        private string shortName;

        private Price consortiumRate;

        private Price corporateNegotiatedRate;

        private Price fenvatoExclusiveRate;

        private Price otherRate;

        private bool isNew;

        private string address;

        private string street;

        private string addressCityName;

        private string countryCode;

        private bool isFeaturedProperty;

        private bool isOverrated;

        private string requestedPostalCode;

        private RateInfo consortiumBestRate;

        private RateInfo corporateNegotiatedBestRate;

        private RateInfo otherBestRate;

        private RateInfo fenvatoExclusiveBestRate;

        private string topAmenitiesDescription;

        private bool hasLoadingRates;

        private bool ratesLoadingFailed;

        private string phoneNumber;

        /// <summary>
        /// Changing the term changes all three highlighted strings, so they are notified before
        /// SearchedText itself. The comparison is ordinal, so a change of letter case alone counts
        /// as new and re-raises them, even though matching ignores case.
        /// </summary>
        public string SearchedText
        {
            get => this.searchedText;

            set
            {
                if (string.Equals(this.searchedText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.searchedText = value;

                this.NotifyOfPropertyChange(nameof(this.FormattedShortName));
                this.NotifyOfPropertyChange(nameof(this.FormattedHotelChainCode));
                this.NotifyOfPropertyChange(nameof(this.FormattedAddress));

                this.NotifyOfPropertyChange(nameof(this.SearchedText));
            }
        }

        public IHotelIdentifier HotelIdentifier
        {
            get => this.hotelIdentifier;

            set
            {
                // Both operands are typed as the interface, so == compares references. An equal
                // but distinct identifier object still replaces the field and raises a
                // notification.
                if (this.hotelIdentifier == value)
                {
                    return;
                }

                this.hotelIdentifier = value;

                this.NotifyOfPropertyChange(nameof(this.HotelIdentifier));
            }
        }

        public Chain Chain
        {
            get => this.chain;

            set
            {
                if (this.chain == value)
                {
                    return;
                }

                this.chain = value;

                this.NotifyOfPropertyChange(nameof(this.Chain));
            }
        }

        public bool IsVisible
        {
            get => this.isVisible;

            set
            {
                // Booleans and ints are compared with object.Equals, which boxes both values but
                // compares them by value, so assigning the same flag again raises nothing.
                if (object.Equals(this.isVisible, value))
                {
                    return;
                }

                this.isVisible = value;

                this.NotifyOfPropertyChange(nameof(this.IsVisible));
            }
        }

        public string Currency
        {
            get => this.currency;

            set
            {
                // The ordinal comparison treats a change of letter case, such as a lower-case
                // currency text replacing an upper-case one, as a new value.
                if (string.Equals(this.currency, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.currency = value;

                this.NotifyOfPropertyChange(nameof(this.Currency));
            }
        }

        public string HotelId
        {
            get => this.hotelId;

            set
            {
                if (string.Equals(this.hotelId, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.hotelId = value;

                this.NotifyOfPropertyChange(nameof(this.HotelId));
            }
        }

        public bool HasWiFi
        {
            get => this.hasWiFi;

            set
            {
                if (object.Equals(this.hasWiFi, value))
                {
                    return;
                }

                this.hasWiFi = value;

                this.NotifyOfPropertyChange(nameof(this.HasWiFi));
            }
        }

        public bool IsBreakfastIncluded
        {
            get => this.isBreakfastIncluded;

            set
            {
                if (object.Equals(this.isBreakfastIncluded, value))
                {
                    return;
                }

                this.isBreakfastIncluded = value;

                this.NotifyOfPropertyChange(nameof(this.IsBreakfastIncluded));
            }
        }

        public bool HasAirportShuttle
        {
            get => this.hasAirportShuttle;

            set
            {
                if (object.Equals(this.hasAirportShuttle, value))
                {
                    return;
                }

                this.hasAirportShuttle = value;

                this.NotifyOfPropertyChange(nameof(this.HasAirportShuttle));
            }
        }

        public bool OnlyRefundableRates
        {
            get => this.onlyRefundableRates;

            set
            {
                if (object.Equals(this.onlyRefundableRates, value))
                {
                    return;
                }

                this.onlyRefundableRates = value;

                this.NotifyOfPropertyChange(nameof(this.OnlyRefundableRates));
            }
        }

        public bool CanBeShown
        {
            get => this.canBeShown;

            set
            {
                if (object.Equals(this.canBeShown, value))
                {
                    return;
                }

                this.canBeShown = value;

                this.NotifyOfPropertyChange(nameof(this.CanBeShown));
            }
        }

        public int LineNumber
        {
            get => this.lineNumber;

            set
            {
                if (object.Equals(this.lineNumber, value))
                {
                    return;
                }

                this.lineNumber = value;

                this.NotifyOfPropertyChange(nameof(this.LineNumber));
            }
        }

        public LocationInfo Location
        {
            get => this.location;

            set
            {
                if (this.location == value)
                {
                    return;
                }

                this.location = value;

                this.NotifyOfPropertyChange(nameof(this.Location));
            }
        }

        public RatingInfoDisplayModel Rating
        {
            get => this.rating;

            set
            {
                if (this.rating == value)
                {
                    return;
                }

                this.rating = value;

                this.NotifyOfPropertyChange(nameof(this.Rating));
            }
        }

        /// <summary>
        /// ShortName feeds both halves of the split name and Caption, so all three are notified.
        /// FormattedShortName and FormattedHotelChainCode call Substring on it, so ShortName must
        /// be non-null and at least four characters long whenever a view reads them.
        /// </summary>
        public string ShortName
        {
            get => this.shortName;

            set
            {
                if (string.Equals(this.shortName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.shortName = value;

                this.NotifyOfPropertyChange(nameof(this.FormattedShortName));
                this.NotifyOfPropertyChange(nameof(this.FormattedHotelChainCode));

                this.NotifyOfPropertyChange(nameof(this.Caption));
                this.NotifyOfPropertyChange(nameof(this.ShortName));
            }
        }

        /// <summary>
        /// Each of the four Price setters notifies HasLoadedRates, IsAvailable and CanShowRates,
        /// because all three depend on whether any rate is non-null. A further rate that should
        /// count toward HasLoadedRates needs the same three notifications.
        /// </summary>
        public Price ConsortiumRate
        {
            get => this.consortiumRate;

            set
            {
                if (this.consortiumRate == value)
                {
                    return;
                }

                this.consortiumRate = value;

                this.NotifyOfPropertyChange(nameof(this.HasLoadedRates));

                this.NotifyOfPropertyChange(nameof(this.IsAvailable));
                this.NotifyOfPropertyChange(nameof(this.CanShowRates));

                this.NotifyOfPropertyChange(nameof(this.ConsortiumRate));
            }
        }

        public Price CorporateNegotiatedRate
        {
            get => this.corporateNegotiatedRate;

            set
            {
                if (this.corporateNegotiatedRate == value)
                {
                    return;
                }

                this.corporateNegotiatedRate = value;

                this.NotifyOfPropertyChange(nameof(this.HasLoadedRates));

                this.NotifyOfPropertyChange(nameof(this.IsAvailable));
                this.NotifyOfPropertyChange(nameof(this.CanShowRates));

                this.NotifyOfPropertyChange(nameof(this.CorporateNegotiatedRate));
            }
        }

        public Price FenvatoExclusiveRate
        {
            get => this.fenvatoExclusiveRate;

            set
            {
                if (this.fenvatoExclusiveRate == value)
                {
                    return;
                }

                this.fenvatoExclusiveRate = value;

                this.NotifyOfPropertyChange(nameof(this.HasLoadedRates));

                this.NotifyOfPropertyChange(nameof(this.IsAvailable));
                this.NotifyOfPropertyChange(nameof(this.CanShowRates));

                this.NotifyOfPropertyChange(nameof(this.FenvatoExclusiveRate));
            }
        }

        public Price OtherRate
        {
            get => this.otherRate;

            set
            {
                if (this.otherRate == value)
                {
                    return;
                }

                // As with the other rates, assigning null here can turn HasLoadedRates false if
                // the other three are also null.
                this.otherRate = value;

                this.NotifyOfPropertyChange(nameof(this.HasLoadedRates));

                this.NotifyOfPropertyChange(nameof(this.IsAvailable));
                this.NotifyOfPropertyChange(nameof(this.CanShowRates));

                this.NotifyOfPropertyChange(nameof(this.OtherRate));
            }
        }

        public bool IsNew
        {
            get => this.isNew;

            set
            {
                if (object.Equals(this.isNew, value))
                {
                    return;
                }

                this.isNew = value;

                this.NotifyOfPropertyChange(nameof(this.IsNew));
            }
        }

        /// <summary>
        /// Address feeds FormattedAddress and Caption. Unlike ShortName, it has no part in the
        /// chain-code text.
        /// </summary>
        public string Address
        {
            get => this.address;

            set
            {
                if (string.Equals(this.address, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.address = value;

                this.NotifyOfPropertyChange(nameof(this.FormattedAddress));
                this.NotifyOfPropertyChange(nameof(this.Caption));

                this.NotifyOfPropertyChange(nameof(this.Address));
            }
        }

        /// <summary>
        /// Street, AddressCityName and CountryCode each notify CanFindNearbyHotels, which needs all
        /// three to hold non-whitespace text.
        /// </summary>
        public string Street
        {
            get => this.street;

            set
            {
                if (string.Equals(this.street, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.street = value;

                this.NotifyOfPropertyChange(nameof(this.CanFindNearbyHotels));
                this.NotifyOfPropertyChange(nameof(this.Street));
            }
        }

        public string AddressCityName
        {
            get => this.addressCityName;

            set
            {
                if (string.Equals(this.addressCityName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.addressCityName = value;

                this.NotifyOfPropertyChange(nameof(this.CanFindNearbyHotels));
                this.NotifyOfPropertyChange(nameof(this.AddressCityName));
            }
        }

        public string CountryCode
        {
            get => this.countryCode;

            set
            {
                if (string.Equals(this.countryCode, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                this.countryCode = value;

                this.NotifyOfPropertyChange(nameof(this.CanFindNearbyHotels));
                this.NotifyOfPropertyChange(nameof(this.CountryCode));
            }
        }

        public bool IsFeaturedProperty
        {
            get => this.isFeaturedProperty;

            set
            {
                if (object.Equals(this.isFeaturedProperty, value))
                {
                    return;
                }

                this.isFeaturedProperty = value;

                this.NotifyOfPropertyChange(nameof(this.IsFeaturedProperty));
            }
        }

        public bool IsOverrated
        {
            get => this.isOverrated;

            set
            {
                if (object.Equals(this.isOverrated, value))
                {
                    return;
                }

                this.isOverrated = value;

                this.NotifyOfPropertyChange(nameof(this.IsOverrated));
            }
        }

        /// <summary>
        /// No computed property reads this value, so it only notifies itself.
        /// </summary>
        public string RequestedPostalCode
        {
            get => this.requestedPostalCode;

            set
            {
                if (string.Equals(this.requestedPostalCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.requestedPostalCode = value;
                this.NotifyOfPropertyChange(nameof(this.RequestedPostalCode));
            }
        }

        /// <summary>
        /// The four best-rate values notify only themselves. HasLoadedRates, IsAvailable and
        /// CanShowRates read the Price properties, not these, so setting a best rate alone leaves
        /// those flags unchanged.
        /// </summary>
        public RateInfo ConsortiumBestRate
        {
            get => this.consortiumBestRate;

            set
            {
                if (this.consortiumBestRate == value)
                {
                    return;
                }

                this.consortiumBestRate = value;

                this.NotifyOfPropertyChange(nameof(this.ConsortiumBestRate));
            }
        }

        public RateInfo CorporateNegotiatedBestRate
        {
            get => this.corporateNegotiatedBestRate;

            set
            {
                if (this.corporateNegotiatedBestRate == value)
                {
                    return;
                }

                this.corporateNegotiatedBestRate = value;

                this.NotifyOfPropertyChange(nameof(this.CorporateNegotiatedBestRate));
            }
        }

        public RateInfo OtherBestRate
        {
            get => this.otherBestRate;

            set
            {
                if (this.otherBestRate == value)
                {
                    return;
                }

                this.otherBestRate = value;

                this.NotifyOfPropertyChange(nameof(this.OtherBestRate));
            }
        }

        public RateInfo FenvatoExclusiveBestRate
        {
            get => this.fenvatoExclusiveBestRate;

            set
            {
                if (this.fenvatoExclusiveBestRate == value)
                {
                    return;
                }

                this.fenvatoExclusiveBestRate = value;

                this.NotifyOfPropertyChange(nameof(this.FenvatoExclusiveBestRate));
            }
        }

        /// <summary>
        /// Returns ShortName without its last four characters, with markers around each match of
        /// SearchedText. For ShortName "Blue Lake ABCD" (14 characters), the base text is the first
        /// 10, "Blue Lake ". With SearchedText "la", the first match is "La" at index 5, and the
        /// result is "Blue |~S~|La|~E~|ke ".
        /// </summary>
        public string FormattedShortName
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.SearchedText))
                {
                    // Without a search term, the base text is returned untouched. A ShortName
                    // shorter than four characters makes the length negative, and Substring
                    // throws.
                    return this.ShortName.Substring(0, this.ShortName.Length - 4);
                }

                int startIndex = 0;
                var result = this.ShortName.Substring(0, this.ShortName.Length - 4);

                // InvariantCultureIgnoreCase finds matches regardless of case. The inserted
                // markers leave the original casing of the matched text as it was.
                int actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                while (actualIndex >= 0)
                {
                    // The end marker goes in first so actualIndex still points at the match start
                    // when the start marker is inserted. Inserting the start marker first would
                    // shift the match and put the end marker inside the wrong text. In the
                    // example, the end marker goes in at 7 and then the start marker at 5.
                    result = result.Insert(actualIndex + this.SearchedText.Length, TagEnd);
                    result = result.Insert(actualIndex, TagStart);

                    // The search resumes after the match plus both markers, so it never re-finds
                    // the same text or anything inside the markers. In the example, 5 + 2 + 5 + 5
                    // = 17, and the remaining "ke " has no match. Overlapping matches are skipped:
                    // for "aaa" and the term "aa", only the first two characters are tagged.
                    startIndex = actualIndex + this.SearchedText.Length + TagStart.Length + TagEnd.Length;
                    actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                }

                return result;
            }
        }

        /// <summary>
        /// Applies the same highlighting as FormattedShortName, but to the last four characters of
        /// ShortName. For "Blue Lake ABCD" the base text is "ABCD", and SearchedText "bc" gives
        /// "A|~S~|BC|~E~|D" (the match at 1, then the next search starts at 13).
        /// </summary>
        public string FormattedHotelChainCode
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.SearchedText))
                {
                    // The same four-character minimum on ShortName applies here, because a
                    // negative start index makes Substring throw.
                    return this.ShortName.Substring(this.ShortName.Length - 4);
                }

                int startIndex = 0;
                var result = this.ShortName.Substring(this.ShortName.Length - 4);

                int actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                while (actualIndex >= 0)
                {
                    result = result.Insert(actualIndex + this.SearchedText.Length, TagEnd);
                    result = result.Insert(actualIndex, TagStart);

                    startIndex = actualIndex + this.SearchedText.Length + TagStart.Length + TagEnd.Length;
                    actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                }

                return result;
            }
        }

        /// <summary>
        /// Highlights matches across the whole Address. With no search term it returns Address
        /// unchanged, which may be null. With a search term, Address must be non-null because
        /// IndexOf is called on it.
        /// </summary>
        public string FormattedAddress
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.SearchedText))
                {
                    return this.Address;
                }

                int startIndex = 0;
                var result = this.Address;

                int actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                while (actualIndex >= 0)
                {
                    result = result.Insert(actualIndex + this.SearchedText.Length, TagEnd);
                    result = result.Insert(actualIndex, TagStart);

                    startIndex = actualIndex + this.SearchedText.Length + TagStart.Length + TagEnd.Length;
                    actualIndex = result.IndexOf(this.SearchedText, startIndex, StringComparison.InvariantCultureIgnoreCase);
                }

                return result;
            }
        }

        /// <summary>
        /// Joins the full ShortName, including the four characters FormattedShortName drops, with
        /// ", " and Address when Address has non-whitespace text. For "Blue Lake ABCD" and "Old
        /// Town" this gives "Blue Lake ABCD, Old Town"; with a blank Address it gives just "Blue
        /// Lake ABCD". The caption never carries markers.
        /// </summary>
        public string Caption =>
            string.Format("{0}{1}", this.ShortName, !string.IsNullOrWhiteSpace(this.Address) ? (", " + this.Address) : string.Empty);

        /// <summary>
        /// This is true while rates are loading or once any rate is set. It is false only when
        /// nothing is loading and all four Price values are null.
        /// </summary>
        public bool IsAvailable => this.HasLoadingRates || this.HasLoadedRates;

        /// <summary>
        /// This is true only when a rate is set and no load is in progress. With HasLoadingRates
        /// true and a rate already present, IsAvailable is true but CanShowRates is false.
        /// </summary>
        public bool CanShowRates => !this.HasLoadingRates && this.HasLoadedRates;

        public string TopAmenitiesDescription
        {
            get => this.topAmenitiesDescription;

            set
            {
                if (string.Equals(this.topAmenitiesDescription, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.topAmenitiesDescription = value;
                this.NotifyOfPropertyChange(nameof(this.TopAmenitiesDescription));
            }
        }

        /// <summary>
        /// This setter notifies IsAvailable and CanShowRates but not HasLoadedRates, which depends
        /// only on the four Price values.
        /// </summary>
        public bool HasLoadingRates
        {
            get => this.hasLoadingRates;

            set
            {
                if (object.Equals(this.hasLoadingRates, value))
                {
                    return;
                }

                this.hasLoadingRates = value;

                this.NotifyOfPropertyChange(nameof(this.IsAvailable));
                this.NotifyOfPropertyChange(nameof(this.CanShowRates));

                this.NotifyOfPropertyChange(nameof(this.HasLoadingRates));
            }
        }

        /// <summary>
        /// Neither IsAvailable nor CanShowRates reads this flag, so setting it changes neither of
        /// them.
        /// </summary>
        public bool RatesLoadingFailed
        {
            get => this.ratesLoadingFailed;

            set
            {
                if (object.Equals(this.ratesLoadingFailed, value))
                {
                    return;
                }

                this.ratesLoadingFailed = value;

                this.NotifyOfPropertyChange(nameof(this.RatesLoadingFailed));
            }
        }

        /// <summary>
        /// Only the four Price properties count here. The best-rate values, Currency and
        /// RatesLoadingFailed play no part.
        /// </summary>
        public bool HasLoadedRates => this.ConsortiumRate != null ||
                                      this.CorporateNegotiatedRate != null ||
                                      this.OtherRate != null ||
                                      this.FenvatoExclusiveRate != null;

        /// <summary>
        /// All three parts must hold non-whitespace text. A street and city with a CountryCode of "
        /// " still gives false.
        /// </summary>
        public bool CanFindNearbyHotels =>
            !string.IsNullOrWhiteSpace(this.Street) &&
            !string.IsNullOrWhiteSpace(this.AddressCityName) &&
            !string.IsNullOrWhiteSpace(this.CountryCode);

        public string PhoneNumber
        {
            get => this.phoneNumber;

            set
            {
                if (string.Equals(this.phoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                // PhoneNumber is not carried over by Copy.
                this.phoneNumber = value;

                this.NotifyOfPropertyChange(nameof(this.PhoneNumber));
            }
        }

        /// <summary>
        /// Copies location, chain, the address parts, currency, amenity flags, rating, the four
        /// rates and four best rates, IsNew, IsFeaturedProperty and TopAmenitiesDescription from
        /// model through the setters. Changed values therefore notify, and equal ones raise
        /// nothing. SearchedText, HotelIdentifier, HotelId, IsVisible, CanBeShown, LineNumber,
        /// ShortName, IsOverrated, RequestedPostalCode, PhoneNumber and both loading flags keep
        /// this instance's values. The model argument must be non-null.
        /// </summary>
        public void Copy(HotelInfoDisplayModel model)
        {
            this.Location = model.Location;
            this.Chain = model.Chain;
            // Rates are assigned one at a time, so HasLoadedRates, IsAvailable and CanShowRates
            // can be notified several times during one Copy, once for each rate that differs.
            this.ConsortiumRate = model.ConsortiumRate;
            this.Address = model.Address;
            this.Street = model.Street;
            this.AddressCityName = model.AddressCityName;
            this.CountryCode = model.CountryCode;
            this.CorporateNegotiatedRate = model.CorporateNegotiatedRate;
            this.Currency = model.Currency;
            this.HasWiFi = model.HasWiFi;
            this.HasAirportShuttle = model.HasAirportShuttle;
            this.OnlyRefundableRates = model.OnlyRefundableRates;
            this.IsBreakfastIncluded = model.IsBreakfastIncluded;
            this.OtherRate = model.OtherRate;
            // Rating is assigned, not copied field by field, so afterwards both instances refer to
            // whatever value model held.
            this.Rating = model.Rating;
            this.FenvatoExclusiveRate = model.FenvatoExclusiveRate;
            this.IsNew = model.IsNew;
            this.IsFeaturedProperty = model.IsFeaturedProperty;
            this.ConsortiumBestRate = model.ConsortiumBestRate;
            this.CorporateNegotiatedBestRate = model.CorporateNegotiatedBestRate;
            this.OtherBestRate = model.OtherBestRate;
            this.FenvatoExclusiveBestRate = model.FenvatoExclusiveBestRate;
            this.TopAmenitiesDescription = model.TopAmenitiesDescription;
        }
    }
}
