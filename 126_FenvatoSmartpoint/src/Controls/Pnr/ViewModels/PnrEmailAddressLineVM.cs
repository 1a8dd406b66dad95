using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using System.Windows.Input;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Summary description for PnrEmailAddressLine.
    /// </summary>
    public class PnrEmailAddressLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// PNR Email Address Line View Model constructor
        /// </summary>
        /// <param name="screen">Screen view model reference</param>
        /// <param name="emailAddress">Email address object</param>
        /// <param name="isComment">true if the email address is a comment</param>
        /// <param name="isThereFrom">true if email address is a email from line</param>
        public PnrEmailAddressLineVM(CurrentPnrScreenVM screen, BookingFileEmailAddress emailAddress, bool isComment, bool isThereFrom)
        {
            // The address type keeps its enum default here, so FromToType falls back to the
            // From/To word.
            LoadData(screen, emailAddress, isComment, isThereFrom);
        }

        /// <summary>
        /// PNR Email Address Line View Model constructor
        /// </summary>
        /// <param name="screen">Screen view model reference</param>
        /// <param name="emailAddress">Email address object</param>
        /// <param name="isComment">true if the email address is a comment</param>
        /// <param name="isThereFrom">true if email address is a email from line</param>
        /// <param name="emailAddressType">Email address type</param>
        public PnrEmailAddressLineVM(CurrentPnrScreenVM screen, BookingFileEmailAddress emailAddress, bool isComment, bool isThereFrom, Fenvato.TravelData.Domain.Enumerations.EmailAddressType emailAddressType)
        {
            // The type must be set before LoadData, because FormatAddressType reads it to pick
            // FromToType.
            EmailAddressType = emailAddressType;
            LoadData(screen, emailAddress, isComment, isThereFrom);
        }

        /// <summary>
        /// Inits the object of view model
        /// </summary>
        /// <param name="screen">Screen view model reference</param>
        /// <param name="emailAddress">Email address object</param>
        /// <param name="isComment">True if the line is a comment</param>
        /// <param name="isThereFrom">True if is a from email</param>
        private void LoadData(CurrentPnrScreenVM screen, BookingFileEmailAddress emailAddress, bool isComment, bool isThereFrom)
        {
            // The order matters here. The address object must exist before FormatAddressType and
            // FormatedComment read it. FromTo is built before FromToType, which may copy it.
            EmailAddressProperty = emailAddress;
            Screen = screen;
            FormatAddressType(isComment);
            // IsFrom only records the caller's flag. The From/To word is decided by IsToAddress
            // instead.
            IsFrom = isThereFrom;
            AddressOrComment = FormatedComment(isComment);
        }

        /// <summary>
        /// Gets or sets NumberLinkCommand
        /// </summary>
        public ICommand NumberLinkCommand { get; set; }

        /// <summary>
        /// Get EmailAddress object
        /// </summary>
        public BookingFileEmailAddress EmailAddressProperty { get; private set; }

        /// <summary>
        /// Gets the To or From word based on the <see cref="EmailAddressType"/>
        /// </summary>
        public string FromTo { get; private set; }

        /// <summary>
        /// Gets the To or From word based on the <see cref="EmailAddressType"/>
        /// Sets it upercase
        /// </summary>
        public string FromToType { get; private set; }

        /// <summary>
        /// Get the email Address Type value
        /// </summary>
        public EmailAddressType EmailAddressType { get; private set; }

        /// <summary>
        /// Gets or sets info associated with the current Pnr
        /// </summary>
        public CurrentPnrScreenVM Screen { get; set; }

        /// <summary>
        /// Set if the control is from email
        /// </summary>
        public bool IsFrom { get; private set; }

        /// <summary>
        /// Gets the text of email address or comment
        /// </summary>
        public string AddressOrComment { get; private set; }

        #region Bound Data Attributes

        #region Visibility

        /// <summary>
        /// Backing field for NumberVisible attribute
        /// </summary>
        private bool numberVisible = true;

        /// <summary>
        /// Gets or sets if the number is visible
        /// </summary>
        public bool NumberVisible
        {
            get
            {
                return numberVisible;
            }
            set
            {
                numberVisible = value;
                // Each visible setter raises its own resource-named notification. A wrong name
                // leaves the view stale without any error.
                OnPropertyChanged(NonLocalizableResources.NumberVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for FromLinkVisible attribute
        /// </summary>
        private bool fromLinkVisible = true;

        /// <summary>
        /// Gets or sets  FromLinkVisible attribute
        /// </summary>
        public bool FromLinkVisible
        {
            get
            {
                return fromLinkVisible;
            }
            set
            {
                fromLinkVisible = value;
                OnPropertyChanged(NonLocalizableResources.FromLinkVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for ToSmartRunVisible attribute
        /// </summary>
        private bool toSmartRunVisible = true;

        /// <summary>
        /// Gets or sets ToSmartRunVisible attribute
        /// </summary>
        public bool ToSmartRunVisible
        {
            get
            {
                return toSmartRunVisible;
            }
            set
            {
                toSmartRunVisible = value;
                OnPropertyChanged(NonLocalizableResources.ToSmartRunVisibleProperty);
            }
        }

        /// <summary>
        /// Backing field for NumberLinkVisible attribute
        /// </summary>
        private bool numberLinkVisible = true;

        /// <summary>
        /// Gets or sets NumberLinkVisible attribute
        /// </summary>
        public bool NumberLinkVisible
        {
            get
            {
                return numberLinkVisible;
            }
            set
            {
                numberLinkVisible = value;
                OnPropertyChanged(NonLocalizableResources.NumberLinkVisibleProperty);
            }
        }

        #endregion Visibility

        #endregion Bound Data Attributes

        /// <summary>
        /// Format the From and To
        /// </summary>
        /// <param name="isComment">Boolean comment</param>
        /// <returns>From In case is Adress. In case is comment cleanUp</returns>
        private string FormatedFromTo(bool isComment)
        {
            // Check if it is a comment
            if (!isComment)
            {
                // The controls of the email address are not visible
                NumberLinkCommand = new RelayCommand(FromLinkCommandEvent);
                // Only address lines get a click command. For comment lines, NumberLinkCommand
                // stays null and the link is hidden.
                NumberVisible = false;

                // Check if it is a From or To email
                if (EmailAddressProperty.IsToAddress)
                {
                    FromLinkVisible = false;
                    return NonLocalizableResources.PnrToEmailAddress;
                }
                else
                {
                    // Exactly one of the From link and the To run stays visible for an address
                    // line. Which one it is depends on IsToAddress alone.
                    ToSmartRunVisible = false;
                    return NonLocalizableResources.PnrFromEmailAddress;
                }
            }
            else
            {
                // For comment lines, both links are hidden and the word is empty, so FromToType is
                // also empty when the type is None.
                FromLinkVisible = false;
                NumberLinkVisible = false;
                return string.Empty;
            }
        }

        /// <summary>
        /// Set the FromTo and FromToType properties according to the adress type
        /// </summary>
        /// <param name="isComment">Is comment</param>
        private void FormatAddressType(bool isComment)
        {
            // Format the from to data
            FromTo = FormatedFromTo(isComment);

            // Add an upper case word
            switch (EmailAddressType)
            {
                // The None type and any unlisted type reuse the From/To word. Mail and SMS replace
                // it with their fixed type label.
                case EmailAddressType.None:
                    FromToType = FromTo;
                    break;
                case EmailAddressType.Mail:
                    FromToType = NonLocalizableResources.PnrEmailLineEmailAdressType;
                    break;
                case EmailAddressType.Sms:
                    FromToType = NonLocalizableResources.PnrEmailLineSmsAdressType;
                    break;
                default:
                    FromToType = FromTo;
                    break;
            }
        }

        /// <summary>
        /// Check if it is a comment based on the boolean value
        /// </summary>
        /// <param name="isComment">isComment value</param>
        /// <returns>The address or the comment</returns>
        private string FormatedComment(bool isComment)
        {
            if (!isComment)
            {
                // Only the address line shows the passenger, appended after a resource separator.
                // A null or empty name adds nothing.
                string address = EmailAddressProperty.Address;
                if (!string.IsNullOrEmpty(EmailAddressProperty.PassengerName))
                {
                    address += NonLocalizableResources.PnrEmailAddressPassengerName + EmailAddressProperty.PassengerName;
                }
                return address;
            }
            else
            {
                // A comment line shows only the comment text. The address and passenger are
                // ignored.
                return EmailAddressProperty.Comment;
            }
        }

        /// <summary>
        /// Button event to the link control
        /// </summary>
        /// <param name="sender">Not UseD</param>
        private void FromLinkCommandEvent(object sender)
        {
            // This is the same switch as the passenger line, but the tabbed window opens on the
            // Contact tab.
            if (Settings.Default.ShowNewCIScreen)
            {
                CreateCustomerInformationWindow.CustomerInformationWindow(CustomerInformationTabs.Contacts, false);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }
    }
}
