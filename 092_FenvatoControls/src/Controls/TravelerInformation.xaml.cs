/*
 * Shows one traveler's booking data in a panel that displays one section at a time, chosen by the
 * bound ActiveCommand. Changing TravelerInfo rebuilds the item lists of the passenger, mileage,
 * remarks and ticketing sections. Either property change then reruns UpdateDisplayedInfo, which
 * collapses every section and indicator and shows the one that matches the command type, or the
 * no-information indicator when that section has no data. Client file commands go on to
 * UpdateClientFileInfoBlock, and button check states follow only the command. Helper methods turn
 * remarks, cards, phone numbers, payments and ticketing issues into fixed one-line text formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using System.Globalization;
using Fenvato.Controls.Models;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Core.Domain.Pnr;
using Fenvato.Core.Helpers;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Controls
{
	public partial class TravelerInformation
	{
		#region Members

		/// <summary>
		/// Category value that marks a remarks command as the hotel remarks view.
		/// UpdateCommandButtonStates compares it against the command's categories with the default,
		/// case-sensitive string equality.
		/// </summary>
		private const string HotelRemarkCategory = "H";

		#endregion

		#region Dependency Properties

		/// <summary>
		/// Binds two-way by default, so a command set from inside the control can flow back to the
		/// bound source. Every change reruns the remarks list, section visibility and button
		/// states.
		/// </summary>
		public static readonly DependencyProperty ActiveCommandProperty = DependencyProperty.Register(
				"ActiveCommand", typeof(ITerminalCommand), typeof(TravelerInformation),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveCommandPropertyChanged));

		/// <summary>
		/// Holds the traveler data for every section. Every change rebuilds the content lists and
		/// then section visibility.
		/// </summary>
		public static readonly DependencyProperty TravelerInfoProperty = DependencyProperty.Register(
				"TravelerInfo", typeof(TravelerInfoDisplayModel), typeof(TravelerInformation),
				new FrameworkPropertyMetadata(null, OnTravelerInfoPropertyChanged));

		#endregion

		#region Constructor

		/// <summary>
		/// Each command button's Tag stores the command type that button stands for, as a Type
		/// object and not as an instance.
		/// </summary>
		public TravelerInformation()
		{
			InitializeComponent();

			HotelRemarksCommandButton.Tag = typeof(IGetHotelUniqueRemarksCommand);
			MileageMembershipDataCommandButton.Tag = typeof(IGetMPInfoCommand);
			PassengerInfoCommandButton.Tag = typeof(IGetPnrInfoCommand);
			RemarksCommandButton.Tag = typeof(IGetUniqueRemarksCommand);
			TicketingDataCommandButton.Tag = typeof(IGetTicketingInfoCommand);
			ItineraryDataCommandButton.Tag = typeof(IGetItineraryInfoCommand);
			FormOfPaymentDataCommandButton.Tag = typeof(IGetPaymentInfoCommand);
			AgencyFileDataCommandButton.Tag = typeof(CommandShowAgencyClientFile);
			BusinessFileDataCommandButton.Tag = typeof(CommandShowBusinessClientFile);
			PersonalFileDataCommandButton.Tag = typeof(CommandShowPersonalClientFile);
		}

		#endregion

		#region Properties

		public ITerminalCommand ActiveCommand
		{
			get { return (ITerminalCommand)GetValue(ActiveCommandProperty); }

			set
		{
			SetValue(ActiveCommandProperty, value); }
		}

		public TravelerInfoDisplayModel TravelerInfo
		{
			get { return (TravelerInfoDisplayModel)GetValue(TravelerInfoProperty); }

			set { SetValue(TravelerInfoProperty, value); }
		}

		#endregion

		#region Dependency Property Changes Event Handlers

		/// <summary>
		/// Static callbacks required by the dependency property system. The cast gives null for any
		/// other owner type, so nothing runs in that case.
		/// </summary>
		private static void OnActiveCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as TravelerInformation)?.OnActiveCommandChanged();
		}

		private static void OnTravelerInfoPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as TravelerInformation)?.OnTravelerInfoChanged();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The remarks list is rebuilt first because it depends on the command's categories.
		/// Visibility and button state are then set from the new command. The other content lists
		/// depend only on TravelerInfo and are left as they are.
		/// </summary>
		private void OnActiveCommandChanged()
		{
			UpdateRemarksBlock();
            UpdateDisplayedInfo();
            UpdateCommandButtonStates();
        }

		/// <summary>
		/// Content lists are filled before visibility is decided so the section that becomes
		/// visible already holds current items. Button states are not touched here because they
		/// depend only on ActiveCommand.
		/// </summary>
		private void OnTravelerInfoChanged()
		{
			UpdateMileageMembershipDataBlock();
			UpdatePassengerInfoBlock();
			UpdateRemarksBlock();
			UpdateTicketingInfoBlock();
			UpdateDisplayedInfo();
        }

		#endregion

		#region Populating

		/// <summary>
		/// Every section and indicator is collapsed first, and each branch makes at most one of
		/// them visible, so a result from a previous command never stays on screen.
		/// </summary>
		private void UpdateDisplayedInfo()
		{
			PassengerInformationBlock.Visibility = Visibility.Collapsed;
			MileageMembershipDataBlock.Visibility = Visibility.Collapsed;
			RemarksItemsControl.Visibility = Visibility.Collapsed;
			TicketingInformationBlock.Visibility = Visibility.Collapsed;
			CustomTextInformationBlock.Visibility = Visibility.Collapsed;
			ItineraryInformationBlock.Visibility = Visibility.Collapsed;
			FormOfPaymentStandaloneInfoBlock.Visibility = Visibility.Collapsed;
			ClientFileInformationBlock.Visibility = Visibility.Collapsed;
			
			NoInformationIndicator.Visibility = Visibility.Collapsed;
            MultiplePersonalClientFilesIndicator.Visibility = Visibility.Collapsed;
            MultipleBusinessClientFilesIndicator.Visibility = Visibility.Collapsed;
            MultipleAgencyClientFilesIndicator.Visibility = Visibility.Collapsed;

			// A null traveler always shows the no-information indicator, whatever the command is.
			if (TravelerInfo == null)
            {
				NoInformationIndicator.Visibility = Visibility.Visible;
				return;
            }
			else if (TravelerInfo.IsOnePData)
			{
				if (TravelerInfo.HasCustomInfoStrings)
				{
					CustomTextInformationItemsControl.ItemsSource = TravelerInfo.PassengerCustomInfoString;

					CustomTextInformationBlock.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
			else if (ActiveCommand is IGetPnrInfoCommand)
			{
				if (TravelerInfo.HasPassengerInfo)
				{
					PassengerInformationBlock.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
			else if (ActiveCommand is IGetMPInfoCommand)
			{
				if (TravelerInfo.HasMilesMembershipData)
				{
					MileageMembershipDataBlock.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
			else if (ActiveCommand is IGetTicketingInfoCommand)
			{
				if (TravelerInfo.HasTicketingInfo)
				{
					TicketingInformationBlock.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
			else if (ActiveCommand is IGetPaymentInfoCommand)
			{
				if (TravelerInfo.HasPaymentInfo)
				{
					FormOfPaymentStandaloneInfoBlock.Visibility = Visibility.Visible;
					FormOfPaymentStandaloneItemsControl.ItemsSource = new List<string> { ConvertFormOfPaymentToString(TravelerInfo) };
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
            else if (ActiveCommand is IGetUniqueRemarksCommand command)
            {
                var remarkCategories = command.RemarkCategories;

                if ((remarkCategories.Any() && GetRemarksByCategories(remarkCategories).Any()) ||
                    (!remarkCategories.Any() && TravelerInfo.HasRemarks))
                {
					RemarksItemsControl.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
				return;
			}
			else if (ActiveCommand is IGetItineraryInfoCommand)
			{
				if (TravelerInfo.HasItineraryData)
				{
					ItineraryInformationItemsControl.ItemsSource = TravelerInfo.ItineraryData;

					ItineraryInformationBlock.Visibility = Visibility.Visible;
				}
				else
				{
					NoInformationIndicator.Visibility = Visibility.Visible;
				}
			}

            UpdateClientFileInfoBlock();
		}
        
        /// <summary>
        /// Runs only after UpdateDisplayedInfo has returned early for a null TravelerInfo, so the
        /// plain TravelerInfo accesses below are reached only with a non-null traveler.
        /// </summary>
        private void UpdateClientFileInfoBlock()
        {
            var cmd = ActiveCommand as IGetClientFileInfoCommand;
            if (cmd == null)
                return;

            // A forced target file takes priority over the type-specific lists. When no target
            // file is present, the method falls through to the agency, business and personal
            // handling below.
            if (cmd.ForceShowTargetFile)
            {
                if (TravelerInfo?.TargetClientFile != null)
                {
                    ClientFileInformationBlock.Visibility = Visibility.Visible;
                    ClientFileLinesItemsControl.ItemsSource = TravelerInfo.TargetClientFile.Lines;
                    return;
                }
            }

            if (cmd is CommandShowAgencyClientFile)
            {
                if (TravelerInfo.HasAgencyClientFileInfo)
                {
                    // More than one file of a kind shows the "multiple files" indicator instead of
                    // lines, because only a single file's lines can be listed. With exactly one
                    // file, that file's lines are shown.
                    if (TravelerInfo.AgencyClientFiles.Count > 1)
                    {
                        MultipleAgencyClientFilesIndicator.Visibility =
                            Visibility.Visible;
                        return;
                    }

                    ClientFileInformationBlock.Visibility = Visibility.Visible;
                    ClientFileLinesItemsControl.ItemsSource = TravelerInfo
                        .AgencyClientFiles.First().Lines;
                }
                else
                {
                    NoInformationIndicator.Visibility = Visibility.Visible;
                }
            }
            else if (cmd is CommandShowBusinessClientFile)
            {
                if (TravelerInfo.HasBusinessClientFileInfo)
                {
                    if (TravelerInfo.BusinessClientFiles.Count > 1)
                    {
                        MultipleBusinessClientFilesIndicator.Visibility =
                            Visibility.Visible;
                        return;
                    }

                    ClientFileInformationBlock.Visibility = Visibility.Visible;
                    ClientFileLinesItemsControl.ItemsSource = TravelerInfo
                        .BusinessClientFiles.First().Lines;
                }
                else
                {
                    NoInformationIndicator.Visibility = Visibility.Visible;
                }
            }

            else if (cmd is CommandShowPersonalClientFile)
            {
                if (TravelerInfo.HasPersonalClientFileInfo)
                {
                    if (TravelerInfo.PersonalClientFiles.Count > 1)
                    {
                        MultiplePersonalClientFilesIndicator.Visibility =
                            Visibility.Visible;
                        return;

                    }

                    ClientFileInformationBlock.Visibility = Visibility.Visible;
                    ClientFileLinesItemsControl.ItemsSource = TravelerInfo
                        .PersonalClientFiles.First().Lines;
                }
                else
                {
                    NoInformationIndicator.Visibility = Visibility.Visible;
                }
            }
        }

		/// <summary>
		/// Fills the optional sub-blocks inside the passenger section. Each one is made visible
		/// only when its data exists and is collapsed otherwise, so a traveler without that data
		/// hides what the previous traveler left behind.
		/// </summary>
		private void UpdatePassengerInfoBlock()
		{
			if (TravelerInfo == null)
				return;

			MileageMembershipDataIndicator.Visibility = TravelerInfo.HasMilesMembershipData
                ? Visibility.Visible : Visibility.Collapsed;
            
			if (TravelerInfo.HasRemarks)
			{
				RemarksAtPassengerInfoBlock.Visibility = Visibility.Visible;
				RemarksAtPassengedInfoItemsControl.ItemsSource = TravelerInfo.Remarks.Select(ConvertRemarkToString).ToList();
			}
			else
			{
				RemarksAtPassengerInfoBlock.Visibility = Visibility.Collapsed;
			}

			if (TravelerInfo.HasPaymentInfo)
			{
				FormOfPaymentAtPassengerInfoBlock.Visibility = Visibility.Visible;
				FormOfPaymentAtPassengerItemsControl.ItemsSource = new List<string> { ConvertFormOfPaymentToString(TravelerInfo) };
			}
			else
			{
				FormOfPaymentAtPassengerInfoBlock.Visibility = Visibility.Collapsed;
			}

			if (TravelerInfo.HasPhoneNumbers)
			{
				PhoneNumbersAtPassengerInfoBlock.Visibility = Visibility.Visible;
				PhoneNumbersAtPassengerInfoItemsControl.ItemsSource = TravelerInfo.PhoneNumbers.Select(ConvertPhoneNumberToString).ToList();
			}
			else
			{
				PhoneNumbersAtPassengerInfoBlock.Visibility = Visibility.Collapsed;
			}
		}

		private void UpdateMileageMembershipDataBlock()
		{
			// When there is no card list, this returns without touching the items, so the current
			// list stays bound.
			if (TravelerInfo?.FrequentFlyerCards == null)
				return;

			MileageMembershipDataItemsControl.ItemsSource = TravelerInfo.FrequentFlyerCards.Select(ConvertFrequentFlyerCardToString).ToList();
		}

        /// <summary>
        /// An empty list is assigned when there is no data, so items from a previous traveler are
        /// cleared even while their block is collapsed.
        /// </summary>
        private void UpdateTicketingInfoBlock()
        {
            if (TravelerInfo == null)
                return;

            FormOfPaymentAtTicketingInfoBlock.Visibility = TravelerInfo.HasPaymentInfo ? 
                Visibility.Visible : Visibility.Collapsed;
            FormOfPaymentAtTicketingItemsControl.ItemsSource = TravelerInfo.HasPaymentInfo
                ? new List<string> { ConvertFormOfPaymentToString(TravelerInfo) }
                : new List<string>();

            TicketingIssueBlock.Visibility = TravelerInfo.HasTicketingIssue ?
                Visibility.Visible : Visibility.Collapsed;
            TicketingItemsControl.ItemsSource = TravelerInfo.HasTicketingIssue
                ? new List<string> { ConvertTicketingIssueToString(TravelerInfo) }
                : new List<string>();
        }

		/// <summary>
		/// A command with categories narrows the list to matching remarks. Otherwise the whole
		/// remark list is used, and with no remarks at all the control is bound to an empty list.
		/// </summary>
		private void UpdateRemarksBlock()
		{
			if (TravelerInfo == null)
				return;

			var remarksToRepresent = new List<PnrRemark>();
			var command = ActiveCommand as IGetUniqueRemarksCommand;

			if ((command?.RemarkCategories != null) && command.RemarkCategories.Any())
            {
                remarksToRepresent = GetRemarksByCategories(command.RemarkCategories);
			}
			else if (TravelerInfo.Remarks != null)
            {
                remarksToRepresent = TravelerInfo.Remarks;
			}

			RemarksItemsControl.ItemsSource = remarksToRepresent.Select(ConvertRemarkToString).ToList();
		}

		/// <summary>
		/// Buttons act like a radio group derived from ActiveCommand: at most one remark-related
		/// button is checked. For example, categories {"H"} checks the hotel button, no categories
		/// checks the general remarks button, and {"H","G"} checks neither.
		/// </summary>
		private void UpdateCommandButtonStates()
		{
			MileageMembershipDataCommandButton.IsChecked = ActiveCommand is IGetMPInfoCommand;
			PassengerInfoCommandButton.IsChecked = ActiveCommand is IGetPnrInfoCommand;
			TicketingDataCommandButton.IsChecked = ActiveCommand is IGetTicketingInfoCommand;
			ItineraryDataCommandButton.IsChecked = ActiveCommand is IGetItineraryInfoCommand;
			FormOfPaymentDataCommandButton.IsChecked = ActiveCommand is IGetPaymentInfoCommand;
            AgencyFileDataCommandButton.IsChecked = ActiveCommand is CommandShowAgencyClientFile;
            BusinessFileDataCommandButton.IsChecked = ActiveCommand is CommandShowBusinessClientFile;
            PersonalFileDataCommandButton.IsChecked = ActiveCommand is CommandShowPersonalClientFile;

            var remarkCommand = ActiveCommand as IGetUniqueRemarksCommand;
			if (remarkCommand != null)
			{
				HotelRemarksCommandButton.IsChecked = remarkCommand.RemarkCategories.Count() == 1 && remarkCommand.RemarkCategories.Contains(HotelRemarkCategory);
				RemarksCommandButton.IsChecked = !remarkCommand.RemarkCategories.Any();
			}
			else
			{
				HotelRemarksCommandButton.IsChecked = false;
				RemarksCommandButton.IsChecked = false;
			}
		}

		#endregion

		#region String Conversions

		/// <summary>
		/// For example, Number 3, Category "H" and Text "LATE" give "3 H/LATE".
		/// </summary>
		private static string ConvertRemarkToString(PnrRemark remark)
		{
			return $"{remark.Number} {remark.Category}/{remark.Text}";
		}

		private static string ConvertFrequentFlyerCardToString(FrequentFlyerCard card)
		{
			return $"{card.VendorType} {card.PassendgerNumber}. {card.PassengerLastName}/{card.PassengerFirstName}     {card.AirlineCode}   {card.CardNumber}";
		}

		/// <summary>
		/// Number, city code and type code are joined, and the phone number follows after a slash.
		/// </summary>
		private static string ConvertPhoneNumberToString(PnrPhoneNumber phoneNumber)
		{
			return $"{phoneNumber.Number} {phoneNumber.CityCode}{phoneNumber.TypeCode}/{phoneNumber.PhoneNumber}";
		}

		/// <summary>
		/// Returns an empty string when there is no payment info, or when a credit card payment has
		/// no card details. Payment types other than credit card use the stored PaymentData text as
		/// it is.
		/// </summary>
		private static string ConvertFormOfPaymentToString(TravelerInfoDisplayModel travelerInfo)
		{
			var paymentInfo = travelerInfo.PaymentInfo;
			if (paymentInfo == null)
				return string.Empty;

			switch (paymentInfo.PaymentType)
			{
				case PaymentType.CreditCard:
					{
						var ccd = paymentInfo.CreditCard;
						if (ccd == null)
							return string.Empty;

						// The card code comes from the ICreditCardsProvider resolved through
						// Caliburn.Micro's IoC on each call, so a provider must be registered
						// before any payment text is built.
						var cc = IoC.Get<ICreditCardsProvider>().GetCreditCardCode(ccd.CardType);
						var ed = ccd.ExpirationDateText;

						// CreditCardShouldBeMasked picks the masked or the full number, and either
						// one is converted out of its SecureString. A null number interpolates as
						// nothing, so code "AB", no number and expiry "1225" give "AB/D1225".
						var shortnumber = paymentInfo.CreditCardShouldBeMasked ?
						(ccd.MaskedCardNumber == null ? null : SecureStringHelper.ToRegularString(ccd.MaskedCardNumber)) :
						(ccd.CardNumber == null ? null : SecureStringHelper.ToRegularString(ccd.CardNumber));

						return $"{cc}{shortnumber}/D{ed}";
					}

				default:
					return paymentInfo.PaymentData;
			}
		}

		/// <summary>
		/// Builds the ticketing line from the issue's type name, followed by parts that depend on
		/// the type. A null traveler, a null issue or an unlisted type returns an empty string.
		/// </summary>
		private static string ConvertTicketingIssueToString(TravelerInfoDisplayModel travelerInfo)
		{
            var ti = travelerInfo?.TicketingIssue;
			if (ti == null)
				return string.Empty;

			var itype = ti.TicketingType.ToString();
			// Invariant culture keeps month names in English, and ToUpper gives codes such as
			// "07MAR" for 7 March.
			var dateOnly = ti.ActionDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper();
			// "hhmmt" is a 12-hour clock followed by the first letter of the AM/PM designator, so
			// 14:05 becomes "0205P" after upper-casing.
			var time = ti.ActionDateTime.ToString("hhmmt", CultureInfo.InvariantCulture).ToUpper();
			var text = ti.Text;
			var iataNumber = ti.InternatinalAccountNumber;
			var pcc = ti.BranchPcc;

			switch (ti.TicketingType)
			{
				case TicketingType.XXX:
					return $"{itype}/{ti.Text}}}";

				case TicketingType.PPPP:
					return $"{itype}/";

				case TicketingType.ADV:
					{
						var sb = new StringBuilder($"{itype}");

						// A date-only action writes just the literal "30" after the type.
						// Otherwise airport, carrier and time, and date are added, for example
						// "ADVABC/0205P/07MAR" with airport "ABC" and no carrier. Optional free
						// text is appended after a slash in both cases.
						if (ti.ActionDateTimeIsDateOnly)
						{
							sb.Append("30");
						}
						else
						{
							if (!string.IsNullOrWhiteSpace(ti.AirportCode))
								sb.Append($"{ti.AirportCode}");

							if (string.IsNullOrWhiteSpace(ti.CarrierCode))
							{
								sb.Append($"/{time}");
							}
							else
							{
								sb.Append($"/{ti.CarrierCode}{time}");
							}

							sb.Append($"/{dateOnly}");
						}

						if (!string.IsNullOrWhiteSpace(text))
							sb.Append($"/{text}");

						return sb.ToString();
					}

				case TicketingType.TAU:
					{
						// For example "TAU/07MAR-0205P", followed by "-" and the account number,
						// "@" and the branch PCC, and "/" and the text, each only when it is not
						// blank.
						var sb = new StringBuilder($"{itype}/{dateOnly}-{time}");

						if (!string.IsNullOrWhiteSpace(iataNumber))
							sb.Append($"-{iataNumber}");

						if (!string.IsNullOrWhiteSpace(pcc))
							sb.Append($"@{pcc}");

						if (!string.IsNullOrWhiteSpace(text))
							sb.Append($"/{text}");

						return sb.ToString();
					}

				case TicketingType.TL:
					{
						// Like the TAU format but without the time and account number, for example
						// "TL/07MAR@" followed by the PCC.
						var sb = new StringBuilder($"{itype}/{dateOnly}");

						if (!string.IsNullOrWhiteSpace(pcc))
							sb.Append($"@{pcc}");

						if (!string.IsNullOrWhiteSpace(text))
							sb.Append($"/{text}");

						return sb.ToString();
					}

				default:
					return string.Empty;
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Category matching ignores case under the invariant culture, so the category "h" selects
		/// remarks in category "H". A null traveler or a traveler with no remarks gives an empty
		/// list.
		/// </summary>
		private List<PnrRemark> GetRemarksByCategories(IEnumerable<string> categories)
		{
			if (TravelerInfo == null || !TravelerInfo.HasRemarks)
				return new List<PnrRemark>();
			
			return TravelerInfo.Remarks.Where(r => categories.Any(c => c.Equals(r.Category, StringComparison.InvariantCultureIgnoreCase))).ToList();
		}

		#endregion
	}
}
