/*
 * Holds the editable state of a booking form for data binding: rate and price details, guest and
 * extra-bed counts, payment choice and card, IATA and Conferma payment details, optional text
 * fields with their pick lists, and per-field validity and highlight flags. Each setter returns
 * early when the value is unchanged and otherwise raises PropertyChanged. Setters of the nested
 * detail models and of GdsProvider also raise change for the computed Is...Valid properties that
 * read them. The Is...Highlighted flags are plain state that callers set, apart from the resets in
 * SetDefaultValues. The constructor runs SetDefaultValues and then NewUpCollections;
 * SetDefaultValues rebuilds FormsOfPayment and reselects the credit-card entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.Controls.Common;
using Fenvato.Controls.Models.Booking;
using Fenvato.Controls.Models.Entities;
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models
{
	public class BookingDetailsDisplayModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Exactly four digits as MMYY with month 01–12, e.g. "0926" gives month "09" and year
		/// "26"; "0026", "1326" and "09-26" fail.
		/// </summary>
		private static readonly Regex MonthYearRegex = new Regex(@"^(?<month>0[1-9]|1[0-2]){1}(?<year>[\d]{2})$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Used when GdsProvider is "1P": both alternatives capture the same named group "month",
        /// so "0926" and "09-26" yield month "09" and year "26" without the dash.
        /// </summary>
        private static readonly Regex MonthYear1PRegex = new Regex(@"^((?<month>0[1-9]|1[0-2])|(?<month>0[1-9]|1[0-2])-)(?<year>\d{2})$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// One or more letters, digits or whitespace with no upper length; "Team 7" matches,
        /// "Team-7" does not, and an all-space string matches.
        /// </summary>
        private static readonly Regex ConfermaAccountIdOrNameRegex = new Regex(@"^[a-zA-Z0-9\s]{1,}$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Same character set as the account rule but 1 to 10 characters, so an 11-character value
        /// fails.
        /// </summary>
        private static readonly Regex ConfermaDeploymentIdRegex = new Regex(@"^[a-zA-Z0-9\s]{1,10}$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
        private static readonly Regex EmailRegex = new Regex("\\b[A-Z0-9._%-]+@[A-Z0-9.-]+\\.[A-Z]{2,4}\\b", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
        /// <summary>
        /// Anchored at both ends, so every character must come from the class; the empty string
        /// fails here but is let through earlier by IsHotelFaxNumberValid.
        /// </summary>
        private static readonly Regex FaxNumberRegex = new Regex("^([0-9-/ ]+)$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
        /// <summary>
        /// Anchored only at the end, so the text passes as long as its last character is a letter,
        /// digit or whitespace: "!abc" passes and "abc!" fails.
        /// </summary>
        private static readonly Regex ConfermaFreeTextRegex = new Regex(@"([a-zA-Z0-9\s]{1,})$", RegexOptions.Compiled | RegexOptions.CultureInvariant);
		/// <summary>
		/// Whole digits with an optional dot and one or two decimals: "120", "120.5" and "120.50"
		/// pass; "120.", ".5", "1,000" and "-3" fail.
		/// </summary>
		private static readonly Regex AmountRegex = new Regex(@"^(\d+)(\.\d{1,2})?$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// Built once per instance from the enum, keeping only four values in the order
		/// Enum.GetValues returns them. The same item objects are copied into every rebuilt
		/// FormsOfPayment list, so a selected item keeps its identity across rebuilds.
		/// </summary>
		private readonly System.Collections.ObjectModel.ReadOnlyCollection<FormOfPaymentDisplayModel> originalFormsOfPayment =
				new System.Collections.ObjectModel.ReadOnlyCollection<FormOfPaymentDisplayModel>(Enum
				.GetValues(typeof(FormOfPayment))
				.Cast<FormOfPayment>()
				.Where(fop => fop == FormOfPayment.CreditCard
							|| fop == FormOfPayment.DirectBill
							|| fop == FormOfPayment.CCFreeText
							|| fop == FormOfPayment.InvoicePaymentServices)
				.Select(x => new FormOfPaymentDisplayModel
				{
					FormOfPayment = x
				}).ToList());

		/// <summary>
		/// The field initializer for originalFormsOfPayment has already run here, so
		/// SetDefaultValues can rebuild the payment list from it.
		/// </summary>
		public BookingDetailsDisplayModel()
		{
			// False equals the field's default, so the setter returns early and raises nothing.
			IsBookingInProgress = false;

			// Runs before NewUpCollections; SetDefaultValues does not read the option lists, so
			// this order works.
			SetDefaultValues();
			NewUpCollections();
		}

		#region Price and rate details

		private string _ratePlanType;
		/// <summary>
		/// Pattern shared by the setters below: an ordinal compare (two nulls count as equal) skips
		/// unchanged values, so bindings get no redundant PropertyChanged events.
		/// </summary>
		public string RatePlanType
		{
			get { return _ratePlanType; }
			set
			{
				if (string.Equals(_ratePlanType, value, StringComparison.Ordinal))
				{
					return;
				}

				_ratePlanType = value;
				OnPropertyChanged(nameof(RatePlanType));
			}
		}

		private string _rateAccessCode;
		public string RateAccessCode
		{
			get { return _rateAccessCode; }
			set
			{
				if (string.Equals(_rateAccessCode, value, StringComparison.Ordinal))
				{
					return;
				}

				_rateAccessCode = value;
				OnPropertyChanged(nameof(RateAccessCode));
			}
		}

		private Price _dailyRatePrice;
		public Price DailyRatePrice
		{
			get { return _dailyRatePrice; }
			set
			{
				// Uses Price's == operator, so whether an equal but separate Price instance skips
				// notification depends on that type.
				if (_dailyRatePrice == value)
				{
					return;
				}

				_dailyRatePrice = value;
				// IsDefaultCurrency reads this value, so its change is announced too, before
				// DailyRatePrice's own event.
				OnPropertyChanged(nameof(IsDefaultCurrency));
				OnPropertyChanged(nameof(DailyRatePrice));
			}
		}

		private Price _dailyRatePriceDefaultCurrency;
		public Price DailyRatePriceDefaultCurrency
		{
			get { return _dailyRatePriceDefaultCurrency; }
			set
			{
				if (_dailyRatePriceDefaultCurrency == value)
				{
					return;
				}

				_dailyRatePriceDefaultCurrency = value;
				// Raises IsDefaultCurrency because that comparison also reads this price.
				OnPropertyChanged(nameof(IsDefaultCurrency));
				OnPropertyChanged(nameof(DailyRatePriceDefaultCurrency));
			}
		}

		/// <summary>
		/// The backing field is named _totalToPay but is exposed as Total.
		/// </summary>
		private Price _totalToPay;
		public Price Total
		{
			get { return _totalToPay; }
			set
			{
				if (_totalToPay == value)
				{
					return;
				}

				_totalToPay = value;
				OnPropertyChanged(nameof(Total));
			}
		}

		private string _passengerName;
		public string PassengerName
		{
			get { return _passengerName; }
			set
			{
				if (string.Equals(_passengerName, value, StringComparison.Ordinal))
				{
					return;
				}

				_passengerName = value;
				OnPropertyChanged(nameof(PassengerName));
			}
		}


		private Price _totalDefaultCurrency;
		public Price TotalDefaultCurrency
		{
			get { return _totalDefaultCurrency; }
			set
			{
				if (_totalDefaultCurrency == value)
				{
					return;
				}

				_totalDefaultCurrency = value;
				OnPropertyChanged(nameof(TotalDefaultCurrency));
			}
		}

		private bool? _isCommissionable;
		public bool? IsCommissionable
		{
			get { return _isCommissionable; }
			set
			{
				// Equals on bool? keeps three distinct states, so changing null to false is a real
				// change and notifies.
				if (Equals(_isCommissionable, value))
				{
					return;
				}

				_isCommissionable = value;
				OnPropertyChanged(nameof(IsCommissionable));
			}
		}

		private bool? _isRefundable;
		public bool? IsRefundable
		{
			get { return _isRefundable; }
			set
			{
				if (Equals(_isRefundable, value))
				{
					return;
				}

				_isRefundable = value;
				OnPropertyChanged(nameof(IsRefundable));
			}
		}

		private string _bedTypeDescription;
		public string BedTypeDescription
		{
			get { return _bedTypeDescription; }
			set
			{
				if (string.Equals(_bedTypeDescription, value, StringComparison.Ordinal))
				{
					return;
				}

				_bedTypeDescription = value;
				OnPropertyChanged(nameof(BedTypeDescription));
			}
		}

		private string _rateTypeDescription;
		public string RateTypeDescription
		{
			get { return _rateTypeDescription; }
			set
			{
				if (string.Equals(_rateTypeDescription, value, StringComparison.Ordinal))
				{
					return;
				}

				_rateTypeDescription = value;
				OnPropertyChanged(nameof(RateTypeDescription));
			}
		}
		private string _guaranteeDescription;
		public string GuaranteeDescription
		{
			get { return _guaranteeDescription; }
			set
			{
				if (string.Equals(_guaranteeDescription, value, StringComparison.Ordinal))
				{
					return;
				}

				_guaranteeDescription = value;
				OnPropertyChanged(nameof(GuaranteeDescription));
			}
		}

		#endregion

		#region Booking details

		private byte _roomsCount;
		/// <summary>
		/// Byte holds 0–255; SetDefaultValues resets it to 1.
		/// </summary>
		public byte RoomsCount
		{
			get { return _roomsCount; }
			set
			{
				if (Equals(_roomsCount, value))
				{
					return;
				}

				_roomsCount = value;
				OnPropertyChanged(nameof(RoomsCount));
			}
		}

		private int _adultsAmount;
		/// <summary>
		/// Unlike the other guest counts this is an int; SetDefaultValues resets it to 1.
		/// </summary>
		public int AdultsAmount
		{
			get { return _adultsAmount; }
			set
			{
				if (Equals(_adultsAmount, value))
				{
					return;
				}

				_adultsAmount = value;
				OnPropertyChanged(nameof(AdultsAmount));
			}
		}

		private byte _extraAdults;
		public byte ExtraAdults
		{
			get { return _extraAdults; }
			set
			{
				if (Equals(_extraAdults, value))
				{
					return;
				}

				_extraAdults = value;
				OnPropertyChanged(nameof(ExtraAdults));
			}
		}

		private byte _extraChildren;
		public byte ExtraChildren
		{
			get { return _extraChildren; }
			set
			{
				if (Equals(_extraChildren, value))
				{
					return;
				}

				_extraChildren = value;
				OnPropertyChanged(nameof(ExtraChildren));
			}
		}

		private byte _infantCrib;
		public byte InfantCrib
		{
			get { return _infantCrib; }
			set
			{
				if (Equals(_infantCrib, value))
				{
					return;
				}

				_infantCrib = value;
				OnPropertyChanged(nameof(InfantCrib));
			}
		}

		private byte _adultRollaway;
		public byte AdultRollaway
		{
			get { return _adultRollaway; }
			set
			{
				if (Equals(_adultRollaway, value))
				{
					return;
				}

				_adultRollaway = value;
				OnPropertyChanged(nameof(AdultRollaway));
			}
		}

		private byte _childRollaway;
		public byte ChildRollaway
		{
			get { return _childRollaway; }
			set
			{
				if (Equals(_childRollaway, value))
				{
					return;
				}

				_childRollaway = value;
				OnPropertyChanged(nameof(ChildRollaway));
			}
		}

		#endregion

		#region Form of payment

		private PaymentCommandType _paymentType;
		public PaymentCommandType PaymentType
		{
			get { return _paymentType; }
			set
			{
				if (Equals(_paymentType, value))
				{
					return;
				}

				_paymentType = value;
				OnPropertyChanged(nameof(PaymentType));
			}
		}

		private FormOfPaymentDisplayModel _selectedFormOfPayment;
		/// <summary>
		/// Reference comparison; the items come from originalFormsOfPayment, so reselecting the
		/// same enum value through SetSelectedFormOfPayment hands back the same object.
		/// </summary>
		public FormOfPaymentDisplayModel SelectedFormOfPayment
		{
			get { return _selectedFormOfPayment; }
			set
			{
				if (_selectedFormOfPayment == value)
				{
					return;
				}

				_selectedFormOfPayment = value;
				OnPropertyChanged(nameof(SelectedFormOfPayment));
			}
		}

		private CreditCardDetailsDisplayModel _creditCardDetails;

		public CreditCardDetailsDisplayModel CreditCardDetails
		{
			get { return _creditCardDetails; }
			// Only replacing the whole object reaches this setter; edits to the card model's own
			// properties raise no IsCard...Valid events from this class.
			set
			{
				if (_creditCardDetails == value)
				{
					return;
				}

				_creditCardDetails = value;
				// The three card validity properties read CreditCardDetails, so they are
				// re-announced whenever the object is replaced.
				OnPropertyChanged(nameof(IsCardNumberValid));
				OnPropertyChanged(nameof(IsCardExpirationValid));
				OnPropertyChanged(nameof(IsCardTypeValid));
				OnPropertyChanged(nameof(CreditCardDetails));
			}
		}

		/// <summary>
		/// Whitespace counts as a number here ("  " passes). CreditCardDetails is read without a
		/// null check; SetDefaultValues always assigns one.
		/// </summary>
		public bool IsCardNumberValid => CreditCardDetails.CardNumber != null && CreditCardDetails.CardNumber.Length > 0;

		/// <summary>
		/// The result depends on GdsProvider as well, which is why the GdsProvider setter
		/// re-announces this property.
		/// </summary>
		public bool IsCardExpirationValid => IsValidMonthYearString(CreditCardDetails.ExpirationDateText);

		public bool IsCardTypeValid => CreditCardDetails.CardType != null;

		private IataDetailsDisplayModel _iataDetails;
		public IataDetailsDisplayModel IataDetails
		{
			get { return _iataDetails; }
			set
			{
				if (_iataDetails == value)
				{
					return;
				}

				_iataDetails = value;
				// IsIataValid is computed from this object, so it is announced along with it.
				OnPropertyChanged(nameof(IsIataValid));
				OnPropertyChanged(nameof(IataDetails));
			}
		}

		private ConfermaDetailsDisplayModel _confermaDetails;
		public ConfermaDetailsDisplayModel ConfermaDetails
		{
			get { return _confermaDetails; }
			set
			{
				if (_confermaDetails == value)
				{
					return;
				}

				_confermaDetails = value;
				// All seven Conferma validity properties read ConfermaDetails, so each is
				// re-announced when the object is replaced.
				OnPropertyChanged(nameof(IsTotalAmountValid));
				OnPropertyChanged(nameof(IsAccountIdOrNameValid));
				OnPropertyChanged(nameof(IsDeploymentIdValid));
				OnPropertyChanged(nameof(IsAlternativeEmailValid));
				OnPropertyChanged(nameof(IsTravelerEmailValid));
				OnPropertyChanged(nameof(IsHotelFaxNumberValid));
				OnPropertyChanged(nameof(IsFreeFormTextValid));
				OnPropertyChanged(nameof(ConfermaDetails));
			}
		}

		#endregion

		#region Optional fields

		/// <summary>
		/// Exact, case-sensitive match on "1P"; true switches expiry parsing to the dash-tolerant
		/// regex.
		/// </summary>
		private bool IsWorldspanProvider => GdsProvider == "1P";

		private string _specialService;
		public string SpecialService
		{
			get { return _specialService; }
			set
			{
				if (string.Equals(_specialService, value, StringComparison.Ordinal))
				{
					return;
				}

				_specialService = value;
				OnPropertyChanged(nameof(SpecialService));
			}
		}

		private string _specialPrint;
		public string SpecialPrint
		{
			get { return _specialPrint; }
			set
			{
				if (string.Equals(_specialPrint, value, StringComparison.Ordinal))
				{
					return;
				}

				_specialPrint = value;
				OnPropertyChanged(nameof(SpecialPrint));
			}
		}

		private string _bookingSource;
		public string BookingSource
		{
			get { return _bookingSource; }
			set
			{
				if (string.Equals(_bookingSource, value, StringComparison.Ordinal))
				{
					return;
				}

				_bookingSource = value;
				OnPropertyChanged(nameof(BookingSource));
			}
		}

		private string _frequentFlyerId;
		public string FrequentFlyerId
		{
			get { return _frequentFlyerId; }
			set
			{
				if (string.Equals(_frequentFlyerId, value, StringComparison.Ordinal))
				{
					return;
				}

				_frequentFlyerId = value;
				OnPropertyChanged(nameof(FrequentFlyerId));
			}
		}

		private string _frequentGuestId;
		public string FrequentGuestId
		{
			get { return _frequentGuestId; }
			set
			{
				if (string.Equals(_frequentGuestId, value, StringComparison.Ordinal))
				{
					return;
				}

				_frequentGuestId = value;
				OnPropertyChanged(nameof(FrequentGuestId));
			}
		}

		private string _corporateDiscountId;
		public string CorporateDiscountId
		{
			get { return _corporateDiscountId; }
			set
			{
				if (string.Equals(_corporateDiscountId, value, StringComparison.Ordinal))
				{
					return;
				}

				_corporateDiscountId = value;
				OnPropertyChanged(nameof(CorporateDiscountId));
			}
		}

		private string _nameOverride;
		public string NameOverride
		{
			get { return _nameOverride; }
			set
			{
				if (string.Equals(_nameOverride, value, StringComparison.Ordinal))
				{
					return;
				}

				_nameOverride = value;
				OnPropertyChanged(nameof(NameOverride));
			}
		}

		private string _address;
		public string Address
		{
			get { return _address; }
			set
			{
				if (string.Equals(_address, value, StringComparison.Ordinal))
				{
					return;
				}

				_address = value;
				OnPropertyChanged(nameof(Address));
			}
		}

		private string _tourNumber;
		public string TourNumber
		{
			get { return _tourNumber; }
			set
			{
				if (string.Equals(_tourNumber, value, StringComparison.Ordinal))
				{
					return;
				}

				_tourNumber = value;
				OnPropertyChanged(nameof(TourNumber));
			}
		}
		#endregion

		#region Booking states

		private bool _isBookingInProgress;
		public bool IsBookingInProgress
		{
			get { return _isBookingInProgress; }
			set
			{
				if (Equals(_isBookingInProgress, value))
				{
					return;
				}

				_isBookingInProgress = value;
				OnPropertyChanged(nameof(IsBookingInProgress));
			}
		}

		private bool _isBookButtonEnabled;
		public bool IsBookButtonEnabled
		{
			get { return _isBookButtonEnabled; }
			set
			{
				if (Equals(_isBookButtonEnabled, value))
				{
					return;
				}

				_isBookButtonEnabled = value;
				OnPropertyChanged(nameof(IsBookButtonEnabled));
			}
		}

		/// <summary>
		/// Lifted comparison of the two currencies: true when both prices are null or both
		/// currencies are equal, e.g. false for a daily rate in one currency and a default in
		/// another.
		/// </summary>
		public bool IsDefaultCurrency => DailyRatePrice?.Currency == DailyRatePriceDefaultCurrency?.Currency;


		private bool _isCardNumberHighlighted;
		public bool IsCardNumberHighlighted
		{
			get { return _isCardNumberHighlighted; }
			set
			{
				if (Equals(_isCardNumberHighlighted, value))
				{
					return;
				}

				_isCardNumberHighlighted = value;
				OnPropertyChanged(nameof(IsCardNumberHighlighted));
			}
		}

		private bool _isCardExpirationHighlighted;
		public bool IsCardExpirationHighlighted
		{
			get { return _isCardExpirationHighlighted; }
			set
			{
				if (Equals(_isCardExpirationHighlighted, value))
				{
					return;
				}

				_isCardExpirationHighlighted = value;
				OnPropertyChanged(nameof(IsCardExpirationHighlighted));
			}
		}

		private bool _isCardTypeHighlighted;
		public bool IsCardTypeHighlighted
		{
			get { return _isCardTypeHighlighted; }
			set
			{
				if (Equals(_isCardTypeHighlighted, value))
				{
					return;
				}

				_isCardTypeHighlighted = value;
				OnPropertyChanged(nameof(IsCardTypeHighlighted));
			}
		}

		/// <summary>
		/// Requires at least one non-blank character and every character to pass char.IsDigit:
		/// "12345678" passes, "1234 567" fails on the space. Length is not checked. The ?? is only
		/// reached once Iata is known non-null.
		/// </summary>
		public bool IsIataValid => !string.IsNullOrWhiteSpace(IataDetails?.Iata) &&
								   (IataDetails.Iata ?? string.Empty).All(char.IsDigit);

		private bool _isIataHighlighted;
		public bool IsIataHighlighted
		{
			get { return _isIataHighlighted; }
			set
			{
				if (Equals(_isIataHighlighted, value))
				{
					return;
				}

				_isIataHighlighted = value;
				OnPropertyChanged(nameof(IsIataHighlighted));
			}
		}

		/// <summary>
		/// Outside "1P" (null included) the amount is required: null and "" fail. For "1P" a blank
		/// amount passes. A value such as "99.9" must match AmountRegex either way.
		/// </summary>
		public bool IsTotalAmountValid => GdsProvider != "1P"
			? ConfermaDetails?.TotalAmount != null && AmountRegex.IsMatch(ConfermaDetails.TotalAmount)
			: string.IsNullOrWhiteSpace(ConfermaDetails?.TotalAmount) || AmountRegex.IsMatch(ConfermaDetails.TotalAmount);

        private bool _isTotalAmountHighlighted;
		public bool IsTotalAmountHighlighted
		{
			get { return _isTotalAmountHighlighted; }
			set
			{
				if (Equals(_isTotalAmountHighlighted, value))
				{
					return;
				}

				_isTotalAmountHighlighted = value;
				OnPropertyChanged(nameof(IsTotalAmountHighlighted));
			}
		}

		/// <summary>
		/// Required: null and "" fail, but "   " passes because IsNullOrEmpty does not reject
		/// whitespace and the regex accepts \s.
		/// </summary>
		public bool IsAccountIdOrNameValid => !string.IsNullOrEmpty(ConfermaDetails?.AccountIdOrName) 
			&& ConfermaAccountIdOrNameRegex.IsMatch(ConfermaDetails?.AccountIdOrName);

		private bool _isAccountIdOrNameHighlighted;
		public bool IsAccountIdOrNameHighlighted
		{
			get { return _isAccountIdOrNameHighlighted; }
			set
			{
				if (Equals(_isAccountIdOrNameHighlighted, value))
				{
					return;
				}

				_isAccountIdOrNameHighlighted = value;
				OnPropertyChanged(nameof(IsAccountIdOrNameHighlighted));
			}
		}

		/// <summary>
		/// Required and at most 10 letters, digits or spaces; "ABC123" passes, "ABC-123" fails.
		/// </summary>
		public bool IsDeploymentIdValid => !string.IsNullOrEmpty(ConfermaDetails?.DeploymentId)
			&& ConfermaDeploymentIdRegex.IsMatch(ConfermaDetails?.DeploymentId);

		private bool _isDeploymentIdHighlighted;
		public bool IsDeploymentIdHighlighted
		{
			get { return _isDeploymentIdHighlighted; }
			set
			{
				if (Equals(_isDeploymentIdHighlighted, value))
				{
					return;
				}

				_isDeploymentIdHighlighted = value;
				OnPropertyChanged(nameof(IsDeploymentIdHighlighted));
			}
		}

		/// <summary>
		/// Optional: empty passes; otherwise the unanchored EmailRegex only has to find an address
		/// somewhere in the text.
		/// </summary>
		public bool IsAlternativeEmailValid => string.IsNullOrEmpty(ConfermaDetails?.AlternativeEmail) || EmailRegex.IsMatch(ConfermaDetails?.AlternativeEmail); 
		
		private bool _isAlternativeEmailHighlighted;
		public bool IsAlternativeEmailHighlighted
		{
			get { return _isAlternativeEmailHighlighted; }
			set
			{
				if (Equals(_isAlternativeEmailHighlighted, value))
				{
					return;
				}

				_isAlternativeEmailHighlighted = value;
				OnPropertyChanged(nameof(IsAlternativeEmailHighlighted));
			}
		}

		/// <summary>
		/// Same rule as the alternative email: optional, and an address found anywhere in the text
		/// is enough.
		/// </summary>
		public bool IsTravelerEmailValid => string.IsNullOrEmpty(ConfermaDetails?.TravelerEmail) || EmailRegex.IsMatch(ConfermaDetails?.TravelerEmail); 

		private bool _isTravelerEmailHighlighted;
		public bool IsTravelerEmailHighlighted
		{
			get { return _isTravelerEmailHighlighted; }
			set
			{
				if (Equals(_isTravelerEmailHighlighted, value))
				{
					return;
				}

				_isTravelerEmailHighlighted = value;
				OnPropertyChanged(nameof(IsTravelerEmailHighlighted));
			}
		}

		/// <summary>
		/// Optional: an empty value passes; anything else must consist entirely of characters
		/// allowed by FaxNumberRegex.
		/// </summary>
		public bool IsHotelFaxNumberValid => string.IsNullOrEmpty(ConfermaDetails?.HotelFaxNumber) || FaxNumberRegex.IsMatch(ConfermaDetails?.HotelFaxNumber); 
		
		private bool _isHotelFaxNumberHighlighted;
		public bool IsHotelFaxNumberHighlighted
		{
			get { return _isHotelFaxNumberHighlighted; }
			set
			{
				if (Equals(_isHotelFaxNumberHighlighted, value))
				{
					return;
				}

				_isHotelFaxNumberHighlighted = value;
				OnPropertyChanged(nameof(IsHotelFaxNumberHighlighted));
			}
		}

		/// <summary>
		/// Optional: an empty value passes; anything else only has to end in a letter, digit or
		/// whitespace.
		/// </summary>
		public bool IsFreeFormTextValid => string.IsNullOrEmpty(ConfermaDetails?.FreeFormText) || ConfermaFreeTextRegex.IsMatch(ConfermaDetails?.FreeFormText);

        private bool _isFreeFormTextHighlighted;
		public bool IsFreeFormTextHighlighted
		{
			get { return _isFreeFormTextHighlighted; }
			set
			{
				if (Equals(_isFreeFormTextHighlighted, value))
				{
					return;
				}

				_isFreeFormTextHighlighted = value;
				OnPropertyChanged(nameof(IsFreeFormTextHighlighted));
			}
		}
		#endregion

		#region Default booking values

		private IBookingOptionalFieldsSettings _optionalFieldsSettings;
		/// <summary>
		/// SetDefaultValues clears this unless it is called with keepOptionalFieldSettings set to
		/// true.
		/// </summary>
		public IBookingOptionalFieldsSettings OptionalFieldsSettings
		{
			get { return _optionalFieldsSettings; }
			set
			{
				if (_optionalFieldsSettings == value)
				{
					return;
				}

				_optionalFieldsSettings = value;
				OnPropertyChanged(nameof(OptionalFieldsSettings));
			}
		}

		private string _gdsProvider;
		public string GdsProvider
		{
			get { return _gdsProvider; }
			set
			{
				// Ordinal compare, so "1p" and "1P" are different providers.
				if (string.Equals(_gdsProvider, value, StringComparison.Ordinal))
				{
					return;
				}

				_gdsProvider = value;
				// These three computed properties branch on GdsProvider, so they are re-announced
				// with it.
				OnPropertyChanged(nameof(IsTotalAmountValid));
				OnPropertyChanged(nameof(IsWorldspanProvider));
				OnPropertyChanged(nameof(IsCardExpirationValid));
				OnPropertyChanged(nameof(GdsProvider));
			}
		}

		#endregion

		#region Lists of available options

		private RangeObservableCollection<PrefillCreditCardDisplayModel> _creditCards;
		public RangeObservableCollection<PrefillCreditCardDisplayModel> CreditCards
		{
			get { return _creditCards; }
			set
			{
				if (_creditCards == value)
				{
					return;
				}

				_creditCards = value;
				OnPropertyChanged(nameof(CreditCards));
			}
		}

		/// <summary>
		/// Replaces each list with a new empty instance instead of clearing it, so bindings are
		/// notified of the swap and holders of the old list keep its items. FormsOfPayment is left
		/// out; the SetDefault/SetDeposit methods build it. No Selected... property is reset here.
		/// </summary>
		public void NewUpCollections()
		{
			CreditCards = new RangeObservableCollection<PrefillCreditCardDisplayModel>();
			FrequentGuestNumbers = new RangeObservableCollection<TextWithSourceDisplayModel>();
			BookingSources = new RangeObservableCollection<TextWithSourceDisplayModel>();
			SpecialPrints = new RangeObservableCollection<TextWithSourceDisplayModel>();
			SpecialServices = new RangeObservableCollection<TextWithSourceDisplayModel>();
			CorporateDiscountCodes = new RangeObservableCollection<TextWithSourceDisplayModel>();
			FrequentFlyers = new RangeObservableCollection<TextWithSourceDisplayModel>();
			NameOverrides = new RangeObservableCollection<TextWithSourceDisplayModel>();
			Addresses = new RangeObservableCollection<TextWithSourceDisplayModel>();
			TourNumbers = new RangeObservableCollection<TextWithSourceDisplayModel>();
			Iatas = new RangeObservableCollection<TextWithSourceDisplayModel>();
			PaymentInstructions = new RangeObservableCollection<MultiSelectComboBoxItem>();
		}

		private PrefillCreditCardDisplayModel _selectedCreditCard;
		/// <summary>
		/// SetDefaultValues resets only SelectedCreditCard, SelectedFrequentGuestNumber and
		/// SelectedCorporateDiscountCode; the other Selected... properties keep their values across
		/// a reset.
		/// </summary>
		public PrefillCreditCardDisplayModel SelectedCreditCard
		{
			get { return _selectedCreditCard; }
			set
			{
				if (_selectedCreditCard == value)
				{
					return;
				}

				_selectedCreditCard = value;
				OnPropertyChanged(nameof(SelectedCreditCard));
			}
		}

		private TextWithSourceDisplayModel _selectedFrequentGuestNumber;
		public TextWithSourceDisplayModel SelectedFrequentGuestNumber
		{
			get { return _selectedFrequentGuestNumber; }
			set
			{
				if (_selectedFrequentGuestNumber == value)
				{
					return;
				}

				_selectedFrequentGuestNumber = value;
				OnPropertyChanged(nameof(SelectedFrequentGuestNumber));
			}
		}

		private TextWithSourceDisplayModel _selectedCorporateDiscountCode;
		public TextWithSourceDisplayModel SelectedCorporateDiscountCode
		{
			get { return _selectedCorporateDiscountCode; }
			set
			{
				if (_selectedCorporateDiscountCode == value)
				{
					return;
				}

				_selectedCorporateDiscountCode = value;
				OnPropertyChanged(nameof(SelectedCorporateDiscountCode));
			}
		}

		private TextWithSourceDisplayModel _selectedSpecialService;
		public TextWithSourceDisplayModel SelectedSpecialService
		{
			get { return _selectedSpecialService; }
			set
			{
				if (_selectedSpecialService == value)
				{
					return;
				}

				_selectedSpecialService = value;
				OnPropertyChanged(nameof(SelectedSpecialService));
			}
		}

		private TextWithSourceDisplayModel _selectedSpecialPrint;
		public TextWithSourceDisplayModel SelectedSpecialPrint
		{
			get { return _selectedSpecialPrint; }
			set
			{
				if (_selectedSpecialPrint == value)
				{
					return;
				}

				_selectedSpecialPrint = value;
				OnPropertyChanged(nameof(SelectedSpecialPrint));
			}
		}

		private TextWithSourceDisplayModel _selectedBookingSource;
		public TextWithSourceDisplayModel SelectedBookingSource
		{
			get { return _selectedBookingSource; }
			set
			{
				if (_selectedBookingSource == value)
				{
					return;
				}

				_selectedBookingSource = value;
				OnPropertyChanged(nameof(SelectedBookingSource));
			}
		}

		private TextWithSourceDisplayModel _selectedFrequentFlyer;
		public TextWithSourceDisplayModel SelectedFrequentFlyer
		{
			get { return _selectedFrequentFlyer; }
			set
			{
				if (_selectedFrequentFlyer == value)
				{
					return;
				}

				_selectedFrequentFlyer = value;
				OnPropertyChanged(nameof(SelectedFrequentFlyer));
			}
		}

		private TextWithSourceDisplayModel _selectedTourNumber;
		public TextWithSourceDisplayModel SelectedTourNumber
		{
			get { return _selectedTourNumber; }
			set
			{
				if (_selectedTourNumber == value)
				{
					return;
				}

				_selectedTourNumber = value;
				OnPropertyChanged(nameof(SelectedTourNumber));
			}
		}

		private TextWithSourceDisplayModel _selectedAddress;
		public TextWithSourceDisplayModel SelectedAddress
		{
			get { return _selectedAddress; }
			set
			{
				if (_selectedAddress == value)
				{
					return;
				}

				_selectedAddress = value;
				OnPropertyChanged(nameof(SelectedAddress));
			}
		}

		private TextWithSourceDisplayModel _selectedNameOverride;
		public TextWithSourceDisplayModel SelectedNameOverride
		{
			get { return _selectedNameOverride; }
			set
			{
				if (_selectedNameOverride == value)
				{
					return;
				}

				_selectedNameOverride = value;
				OnPropertyChanged(nameof(SelectedNameOverride));
			}
		}

		private TextWithSourceDisplayModel _selectedIata;
		public TextWithSourceDisplayModel SelectedIata
		{
			get { return _selectedIata; }
			set
			{
				if (_selectedIata == value)
				{
					return;
				}

				_selectedIata = value;
				OnPropertyChanged(nameof(SelectedIata));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _frequentGuestNumbers;
		/// <summary>
		/// Pattern for the option lists: only replacing the collection reaches the setter; adding
		/// or removing items is announced by the collection itself.
		/// </summary>
		public RangeObservableCollection<TextWithSourceDisplayModel> FrequentGuestNumbers
		{
			get { return _frequentGuestNumbers; }
			set
			{
				if (_frequentGuestNumbers == value)
				{
					return;
				}

				_frequentGuestNumbers = value;
				OnPropertyChanged(nameof(FrequentGuestNumbers));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _corporateDiscountCodes;
		public RangeObservableCollection<TextWithSourceDisplayModel> CorporateDiscountCodes
		{
			get { return _corporateDiscountCodes; }
			set
			{
				if (_corporateDiscountCodes == value)
				{
					return;
				}

				_corporateDiscountCodes = value;
				OnPropertyChanged(nameof(CorporateDiscountCodes));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _specialServices;
		public RangeObservableCollection<TextWithSourceDisplayModel> SpecialServices
		{
			get { return _specialServices; }
			set
			{
				if (_specialServices == value)
				{
					return;
				}

				_specialServices = value;
				OnPropertyChanged(nameof(SpecialServices));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _specialPrints;
		public RangeObservableCollection<TextWithSourceDisplayModel> SpecialPrints
		{
			get { return _specialPrints; }
			set
			{
				if (_specialPrints == value)
				{
					return;
				}

				_specialPrints = value;
				OnPropertyChanged(nameof(SpecialPrints));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _bookingSources;
		public RangeObservableCollection<TextWithSourceDisplayModel> BookingSources
		{
			get { return _bookingSources; }
			set
			{
				if (_bookingSources == value)
				{
					return;
				}

				_bookingSources = value;
				OnPropertyChanged(nameof(BookingSources));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _frequentFlyers;
		public RangeObservableCollection<TextWithSourceDisplayModel> FrequentFlyers
		{
			get { return _frequentFlyers; }
			set
			{
				if (_frequentFlyers == value)
				{
					return;
				}

				_frequentFlyers = value;
				OnPropertyChanged(nameof(FrequentFlyers));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _tourNumbers;
		public RangeObservableCollection<TextWithSourceDisplayModel> TourNumbers
		{
			get { return _tourNumbers; }
			set
			{
				if (_tourNumbers == value)
				{
					return;
				}

				_tourNumbers = value;
				OnPropertyChanged(nameof(TourNumbers));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _addresses;
		public RangeObservableCollection<TextWithSourceDisplayModel> Addresses
		{
			get { return _addresses; }
			set
			{
				if (_addresses == value)
				{
					return;
				}

				_addresses = value;
				OnPropertyChanged(nameof(Addresses));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _nameOverrides;
		public RangeObservableCollection<TextWithSourceDisplayModel> NameOverrides
		{
			get { return _nameOverrides; }
			set
			{
				if (_nameOverrides == value)
				{
					return;
				}

				_nameOverrides = value;
				OnPropertyChanged(nameof(NameOverrides));
			}
		}

		private RangeObservableCollection<TextWithSourceDisplayModel> _iatas;
		public RangeObservableCollection<TextWithSourceDisplayModel> Iatas
		{
			get { return _iatas; }
			set
			{
				if (_iatas == value)
				{
					return;
				}

				_iatas = value;
				OnPropertyChanged(nameof(Iatas));
			}
		}

		private RangeObservableCollection<FormOfPaymentDisplayModel> _formsOfPayment;
		/// <summary>
		/// Filled only from originalFormsOfPayment by SetDefaultFormsOfPayment or
		/// SetDepositFormsOfPayment.
		/// </summary>
		public RangeObservableCollection<FormOfPaymentDisplayModel> FormsOfPayment
		{
			get { return _formsOfPayment; }
			set
			{
				if (_formsOfPayment == value)
				{
					return;
				}

				_formsOfPayment = value;
				OnPropertyChanged(nameof(FormsOfPayment));
			}
		}

		private RangeObservableCollection<MultiSelectComboBoxItem> _paymentInstructions;
		public RangeObservableCollection<MultiSelectComboBoxItem> PaymentInstructions
		{
			get { return _paymentInstructions; }
			set
			{
				if (_paymentInstructions == value)
				{
					return;
				}

				_paymentInstructions = value;
				OnPropertyChanged(nameof(PaymentInstructions));
			}
		}

		private Dictionary<string, string> _creditCardTypes;
		/// <summary>
		/// A plain Dictionary raises no change events, so only replacing it notifies bindings.
		/// </summary>
		public Dictionary<string, string> CreditCardTypes
		{
			get { return _creditCardTypes; }
			set
			{
				if (_creditCardTypes == value)
				{
					return;
				}

				_creditCardTypes = value;
				OnPropertyChanged(nameof(CreditCardTypes));
			}
		}
		#endregion

		/// <summary>
		/// Resets the form for a new booking. Assignments go through the setters, so each change
		/// raises PropertyChanged. Pass keepOptionalFieldSettings = true to keep
		/// OptionalFieldsSettings.
		/// </summary>
		public void SetDefaultValues(bool keepOptionalFieldSettings = false)
		{
			// Clears the instructions on the current ConfermaDetails before it is replaced below,
			// so anyone holding the old object also sees them cleared. The ?. handles the first
			// call from the constructor, when ConfermaDetails is still null.
			ConfermaDetails?.SelectedPaymentInstructions?.Clear();

			RoomsCount = 1;
			AdultsAmount = 1;
			ExtraAdults = 0;
			ExtraChildren = 0;
			InfantCrib = 0;
			AdultRollaway = 0;
			ChildRollaway = 0;
			PaymentType = PaymentCommandType.CreditCard;
			// Assigning a new object raises the three IsCard...Valid events; after the nulling
			// below, all three read false.
			CreditCardDetails = new CreditCardDetailsDisplayModel();
			CreditCardDetails.CardType = null;
			CreditCardDetails.CardholderName = null;
			CreditCardDetails.CardNumber = null;
			CreditCardDetails.CardSecurityCode = null;
			CreditCardDetails.ExpirationDateText = null;
			IataDetails = new IataDetailsDisplayModel();
			SelectedCreditCard = null;
			SelectedFrequentGuestNumber = null;
			SelectedCorporateDiscountCode = null;
			SpecialService = null;
			SpecialPrint = null;
			BookingSource = null;
			FrequentFlyerId = null;
			FrequentGuestId = null;
			CorporateDiscountId = null;
			NameOverride = null;
			Address = null;
			TourNumber = null;
			// Chained assignment runs right to left, setting all three card highlight flags to
			// false.
			IsCardExpirationHighlighted = IsCardTypeHighlighted = IsCardNumberHighlighted = false;
			IsIataHighlighted = false;
			IsTotalAmountHighlighted = false;
			IsAlternativeEmailHighlighted = false;
			IsTravelerEmailHighlighted = false;
			IsFreeFormTextHighlighted = false;
			IsHotelFaxNumberHighlighted = false;
			IsAccountIdOrNameHighlighted = false;
			IsDeploymentIdHighlighted = false;
			// Replacing the object re-announces all seven Conferma validity properties.
			ConfermaDetails = new ConfermaDetailsDisplayModel();
			if (!keepOptionalFieldSettings)
				OptionalFieldsSettings = null;
			// Clearing first makes the reselect below raise PropertyChanged even when the same
			// shared credit-card item is picked again, because the setter skips identical
			// references.
			SelectedFormOfPayment = null;
			// Must run before SelectDefaultFormOfPayment, which searches FormsOfPayment.
			SetDefaultFormsOfPayment();
			SelectDefaultFormOfPayment();
		}

		/// <summary>
		/// Same four shared items minus DirectBill, leaving three. SelectedFormOfPayment is not
		/// touched, so a DirectBill selection stays until SetSelectedFormOfPayment or a reset
		/// re-picks.
		/// </summary>
		public void SetDepositFormsOfPayment()
		{
			FormsOfPayment = new RangeObservableCollection<FormOfPaymentDisplayModel>();
			FormsOfPayment.AddRange(originalFormsOfPayment);
			// The filter in originalFormsOfPayment includes DirectBill, so a match is found and
			// removed.
			FormsOfPayment.Remove(FormsOfPayment.FirstOrDefault(fp => fp.FormOfPayment == FormOfPayment.DirectBill));
		}

		public void SetDefaultFormsOfPayment()
		{
			FormsOfPayment = new RangeObservableCollection<FormOfPaymentDisplayModel>();
			FormsOfPayment.AddRange(originalFormsOfPayment);
		}

		/// <summary>
		/// Looks up the item by enum value in the current list. If there is no match, it falls back
		/// to the credit-card item. Example: after SetDepositFormsOfPayment, passing DirectBill
		/// finds nothing and selects CreditCard. A null argument matches no item and falls back the
		/// same way.
		/// </summary>
		public void SetSelectedFormOfPayment(FormOfPayment? currentSelectedFormOfPayment)
		{
			var newSelectedFop =
				FormsOfPayment.FirstOrDefault(
					fp => fp.FormOfPayment == currentSelectedFormOfPayment);
			if (newSelectedFop != null)
			{
				SelectedFormOfPayment = newSelectedFop;
			}
			else
			{
				SelectDefaultFormOfPayment();
			}
		}

		/// <summary>
		/// Empties the fields of the existing object in place; because the ConfermaDetails setter
		/// is not called, this class raises no validity events here. ConfermaDetails is
		/// dereferenced without a null check, relying on SetDefaultValues having created it.
		/// </summary>
		public void ClearConfermaDetails()
		{
			ConfermaDetails.AccountIdOrName = null;
			ConfermaDetails.AlternativeEmail = null;
			ConfermaDetails.DeploymentId = null;
			ConfermaDetails.FreeFormText = null;
			ConfermaDetails.HotelFaxNumber = null;
			ConfermaDetails.TotalAmount = null;
			ConfermaDetails.TravelerEmail = null;
			ConfermaDetails.SelectedPaymentInstructions.Clear();
		}

		/// <summary>
		/// Chooses the regex from GdsProvider and rebuilds the matched groups as "MM/yy". MMYY
		/// parses to midnight on the 1st of that month, and AddMonths(1) moves to the 1st of the
		/// next month. So the card stays valid through the whole expiry month and fails from the
		/// next month's first day, compared against local DateTime.Now.
		/// </summary>
		private bool IsValidMonthYearString(string monthYearString)
		{
			if (string.IsNullOrWhiteSpace(monthYearString))
			{
				return false;
			}

			// Under "1P" both "0926" and "09-26" are accepted; otherwise only "0926".
			Match match = IsWorldspanProvider
				? MonthYear1PRegex.Match(monthYearString)
				: MonthYearRegex.Match(monthYearString);

			bool isValidMonthYearString;
			if(match.Success)
			{
				try
				{
					// The groups exclude any dash, so both accepted forms become "09/26"; the
					// invariant culture's calendar expands the two-digit year.
					var checkedDate = DateTime.ParseExact(match.Groups["month"].Value + '/' + match.Groups["year"].Value, "MM/yy", CultureInfo.InvariantCulture);
					isValidMonthYearString = checkedDate.AddMonths(1) > DateTime.Now;
				}
				catch
				{
					// Any exception while parsing is treated as an invalid expiry.
					isValidMonthYearString = false;
				}
			}
			else
			{
				return false;
			}

			return isValidMonthYearString;
		}

		private void SelectDefaultFormOfPayment()
		{
			// Both list variants built here contain CreditCard, so this finds an item unless
			// FormsOfPayment was replaced from outside.
			SelectedFormOfPayment = FormsOfPayment.FirstOrDefault(x => x.FormOfPayment == FormOfPayment.CreditCard);
		}

		#region INotifyPropertyChanged

		/// <summary>
		/// Keeps the event's delegate field out of serialization, so subscribers are not serialized
		/// with the model.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void OnPropertyChanged(string propertyName)
		{
			// Copying to a local means an unsubscribe between the null check and the call cannot
			// null the delegate being invoked.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
	}
}
