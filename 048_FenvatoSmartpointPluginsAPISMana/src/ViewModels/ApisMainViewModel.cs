using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.APISManager.Helpers;
using Fenvato.Smartpoint.Plugins.APISManager.Models;
using Fenvato.Smartpoint.Plugins.APISManager.Properties;
using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.ViewModels
{
    /// <summary>
    /// Backs the APIS Manager window: one <see cref="PaxModel"/> per passenger of the booking
    /// file, filled in from the APIS entries (manual SSR DOCS, DOCO and DOCA) the booking file
    /// already holds. Where a passenger has two passports or two visas, the agent first chooses
    /// which one (primary or secondary) fills the window.
    /// </summary>
    public class ApisMainViewModel : ViewModelBase
    {
        private const string DocsCode = "DOCS";
        private const string DocoCode = "DOCO";
        private const string DocaCode = "DOCA";

        private readonly Dictionary<int, List<BookingFileManualSsr>> passports = new Dictionary<int, List<BookingFileManualSsr>>();
        private readonly Dictionary<int, List<BookingFileManualSsr>> visas = new Dictionary<int, List<BookingFileManualSsr>>();
        private bool isMultiplePassports;
        private bool isPrimaryPassportSelected = true;
        private bool isSecondaryPassportSelected;
        private bool isMultipleVisas;
        private bool isPrimaryVisaSelected = true;
        private bool isSecondaryVisaSelected;
        private bool isKnownTravelerAndRedressInPnr;
        private ObservableCollection<PaxModel> passengersCollection = new ObservableCollection<PaxModel>();
        private ICommand saveCommand;

        /// <summary>
        /// Gets the passengers of the booking file with their APIS information.
        /// </summary>
        public ObservableCollection<PaxModel> PassengersCollection
        {
            get { return passengersCollection; }
            private set
            {
                passengersCollection = value;
                OnPropertyChanged("PassengersCollection");
            }
        }

        /// <summary>
        /// Gets or sets whether a passenger of the booking file has two passport entries.
        /// </summary>
        public bool IsMultiplePassports
        {
            get { return isMultiplePassports; }
            set { isMultiplePassports = value; OnPropertyChanged("IsMultiplePassports"); }
        }

        public bool IsPrimaryPassportSelected
        {
            get { return isPrimaryPassportSelected; }
            set { isPrimaryPassportSelected = value; OnPropertyChanged("IsPrimaryPassportSelected"); }
        }

        public bool IsSecondaryPassportSelected
        {
            get { return isSecondaryPassportSelected; }
            set { isSecondaryPassportSelected = value; OnPropertyChanged("IsSecondaryPassportSelected"); }
        }

        /// <summary>
        /// Gets or sets whether a passenger of the booking file has two visa entries.
        /// </summary>
        public bool IsMultipleVisas
        {
            get { return isMultipleVisas; }
            set { isMultipleVisas = value; OnPropertyChanged("IsMultipleVisas"); }
        }

        public bool IsPrimaryVisaSelected
        {
            get { return isPrimaryVisaSelected; }
            set { isPrimaryVisaSelected = value; OnPropertyChanged("IsPrimaryVisaSelected"); }
        }

        public bool IsSecondaryVisaSelected
        {
            get { return isSecondaryVisaSelected; }
            set { isSecondaryVisaSelected = value; OnPropertyChanged("IsSecondaryVisaSelected"); }
        }

        /// <summary>
        /// Gets whether the first visa entry of each passenger reads as a visa (place of birth,
        /// V, number, place of issue, date of issue DDMMMYY, country).
        /// </summary>
        public bool IsPrimaryVisasFormatRemarksCorrect
        {
            get { return visas.Values.All(v => IsVisaFormatCorrect(v.FirstOrDefault())); }
        }

        /// <summary>
        /// Gets whether the second visa entry of each passenger reads as a visa.
        /// </summary>
        public bool IsSecondaryVisasFormatRemarksCorrect
        {
            get { return visas.Values.All(v => IsVisaFormatCorrect(v.Skip(1).FirstOrDefault())); }
        }

        /// <summary>
        /// Gets or sets whether the booking file holds a known traveler or redress number.
        /// </summary>
        public bool IsKnownTravelerAndRedressInPnr
        {
            get { return isKnownTravelerAndRedressInPnr; }
            set { isKnownTravelerAndRedressInPnr = value; OnPropertyChanged("IsKnownTravelerAndRedressInPnr"); }
        }

        /// <summary>
        /// Gets the primary and secondary passport entries, as the choice window shows them.
        /// </summary>
        public string PrimaryPassports
        {
            get { return Describe(passports, 0); }
        }

        public string SecondaryPassports
        {
            get { return Describe(passports, 1); }
        }

        public string PrimaryVisas
        {
            get { return Describe(visas, 0); }
        }

        public string SecondaryVisas
        {
            get { return Describe(visas, 1); }
        }

        /// <summary>
        /// Gets the command that checks the window and sends the entries of every enabled block.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return saveCommand ?? (saveCommand = new RelayCommand(o => Save())); }
        }

        /// <summary>
        /// Reads the APIS entries the booking file already holds: the passports and visas of each
        /// passenger, and whether there is a known traveler or redress number.
        /// </summary>
        public void CheckSimilarRemarks(BookingFile bookingFile)
        {
            passports.Clear();
            visas.Clear();
            foreach (BookingFileManualSsr ssr in bookingFile.ManualSsrs)
            {
                int passenger = PassengerNumber(ssr, bookingFile);
                if (ssr.Code == DocsCode && !string.IsNullOrEmpty(ssr.TextCode))
                {
                    Add(passports, passenger, ssr);
                }
                else if (ssr.Code == DocoCode && ssr.TextCode == NonLocalizableResources.DOCTYPE_CODE_V_VISA)
                {
                    Add(visas, passenger, ssr);
                }
            }

            IsMultiplePassports = passports.Values.Any(p => p.Count > 1);
            IsMultipleVisas = visas.Values.Any(v => v.Count > 1);
            IsKnownTravelerAndRedressInPnr = bookingFile.ManualSsrs.Any(s => s.Code == DocoCode && IsRedressType(s.TextCode));
        }

        /// <summary>
        /// Offers to remove the APIS entries the booking file holds, so that the window sends them
        /// again.
        /// </summary>
        public void RemoveSSRs(BookingFile bookingFile)
        {
            TerminalHelper.RemoveManualSSRs(bookingFile);
        }

        /// <summary>
        /// Fills the window: one passenger model per passenger, its names copied into the document
        /// blocks, and every block the booking file already has an entry for filled in and
        /// enabled (the chosen passport and visa where there are two).
        /// </summary>
        public void LoadData(BookingFile bookingFile)
        {
            var models = new ObservableCollection<PaxModel>();
            foreach (Person person in bookingFile.Passengers)
            {
                PaxModel pax = person.ParseToPaxModel();
                pax.DocsPrimary.SurName = pax.SurName;
                pax.DocsPrimary.FirstName = pax.Name;
                pax.DocsPrimary.SecondName = pax.MiddleName;
                pax.DocsTsaVisa.SurName = pax.SurName;
                pax.DocsTsaVisa.FirstName = pax.Name;
                pax.DocsTsaVisa.SecondName = pax.MiddleName;

                FillPassport(pax, Choose(passports, pax.PassengerNumber, IsSecondaryPassportSelected));
                BookingFileManualSsr visa = Choose(visas, pax.PassengerNumber, IsSecondaryVisaSelected);
                if (IsVisaFormatCorrect(visa))
                {
                    FillVisa(pax, visa);
                }

                foreach (BookingFileManualSsr ssr in bookingFile.ManualSsrs.Where(s => PassengerNumber(s, bookingFile) == pax.PassengerNumber))
                {
                    if (ssr.Code == DocsCode && string.IsNullOrEmpty(ssr.TextCode))
                    {
                        FillSecureFlight(pax.DocsTsaVisa, ssr);
                    }
                    else if (ssr.Code == DocoCode && IsRedressType(ssr.TextCode))
                    {
                        FillRedress(pax.DocoRedress, ssr);
                    }
                    else if (ssr.Code == DocaCode && ssr.TextCode == "D")
                    {
                        FillAddress(pax.DocaDestinationAddress, ssr);
                    }
                    else if (ssr.Code == DocaCode && ssr.TextCode == "R")
                    {
                        FillAddress(pax.DocaHomeAddress, ssr);
                    }
                }

                models.Add(pax);
            }

            PassengersCollection = models;
        }

        private void Save()
        {
            string errors = OptionsDialogControlValidationRule.Validate(PassengersCollection);
            if (!string.IsNullOrEmpty(errors))
            {
                UIHelper.Instance.ShowMessageBox(errors, NonLocalizableResources.SMARTPOINT_CAPTION, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK);
                return;
            }

            TerminalHelper.SaveBookingFile(PassengersCollection);
        }

        private static void FillPassport(PaxModel pax, BookingFileManualSsr ssr)
        {
            if (ssr == null)
            {
                return;
            }

            DocsPrimaryModel docs = pax.DocsPrimary;
            docs.DocumentType = ApisSettings.DocumentTypeDocsList.FirstOrDefault(d => d.Value == ssr.TextCode);
            docs.IssueCountry = FindCountry(ssr.TextIssuingCountryCode);
            docs.DocumentNumber = ssr.TextMaskedDocumentNumber;
            docs.Nationality = FindCountry(ssr.TextNationalityCode);
            docs.DateOfBirth = InputDate(ssr.TextDateOfBirth);
            docs.Gender = FindGender(ssr.TextGenderCode);
            docs.DocumentExpiryDate = InputDate(ssr.TextDocumentExpirationDate);
            docs.SurName = FirstNonEmpty(ssr.TextLastName, docs.SurName);
            docs.FirstName = FirstNonEmpty(ssr.TextFirstName, docs.FirstName);
            docs.SecondName = FirstNonEmpty(ssr.TextMiddleName, docs.SecondName);
            docs.MultiplePassportHolder = ssr.TextNameTitle == "H" ? "H" : string.Empty;
            docs.IsEnabled = true;
        }

        private static void FillSecureFlight(DocsTSAVisaModel docs, BookingFileManualSsr ssr)
        {
            docs.DateOfBirth = InputDate(ssr.TextDateOfBirth);
            docs.Gender = FindGender(ssr.TextGenderCode);
            docs.SurName = FirstNonEmpty(ssr.TextLastName, docs.SurName);
            docs.FirstName = FirstNonEmpty(ssr.TextFirstName, docs.FirstName);
            docs.SecondName = FirstNonEmpty(ssr.TextMiddleName, docs.SecondName);
            docs.IsEnabled = true;
        }

        /// <summary>
        /// Fills the visa block; the first field of a DOCO entry (read as its nationality field)
        /// is the place of birth.
        /// </summary>
        private static void FillVisa(PaxModel pax, BookingFileManualSsr ssr)
        {
            if (ssr == null)
            {
                return;
            }

            DocoVisaModel doco = pax.DocoVisa;
            doco.PlaceOfBirth = FindCountry(ssr.TextNationalityCode);
            doco.DocumentType = ApisSettings.DocumentTypeDocoVisaList.FirstOrDefault(d => d.Value == ssr.TextCode);
            doco.VisaDocumentNumber = ssr.TextMaskedDocumentNumber;
            doco.PlaceOfIssue = FindCountry(ssr.TextIssuingCountryCode);
            doco.DateOfIssue = InputDate(ssr.TextDocumentIssueDate);
            doco.VisaApplicableCountry = FindCountry(ssr.TextDocumentValidInCountryCode);
            doco.IsExpiryDateVisible = !string.IsNullOrEmpty(ssr.TextDocumentExpirationDate);
            doco.DocumentExpiryDate = InputDate(ssr.TextDocumentExpirationDate);
            doco.Infant = ssr.IsInfant ? "I" : string.Empty;
            doco.IsEnabled = true;
        }

        private static void FillRedress(DocoRedressModel doco, BookingFileManualSsr ssr)
        {
            doco.DocumentType = ApisSettings.DocumentTypeDocoRedressList.FirstOrDefault(d => d.Value == ssr.TextCode);
            doco.RedressNumber = ssr.TextMaskedDocumentNumber;
            doco.RedressCountry = FindCountry(ssr.TextDocumentValidInCountryCode);
            doco.Infant = ssr.IsInfant ? "I" : string.Empty;
            doco.IsEnabled = true;
        }

        private static void FillAddress(DocaAddressModel doca, BookingFileManualSsr ssr)
        {
            doca.Country = FindCountry(ssr.TextAddressCountryCode);
            doca.AddressDetail = ssr.TextAddress;
            doca.City = ssr.TextCity;
            doca.StateOrProvince = ssr.TextState;
            doca.ZipCode = ssr.TextPinCode;
            doca.Infant = ssr.IsInfant ? "I" : string.Empty;
            doca.IsEnabled = true;
        }

        /// <summary>
        /// Gets whether a visa entry (none counts as correct) holds a visa number and a date of
        /// issue DDMMMYY.
        /// </summary>
        private static bool IsVisaFormatCorrect(BookingFileManualSsr ssr)
        {
            DateTime issued;
            return ssr == null
                || (!string.IsNullOrEmpty(ssr.TextMaskedDocumentNumber)
                    && DateTime.TryParseExact(ssr.TextDocumentIssueDate, "ddMMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out issued));
        }

        private static bool IsRedressType(string type)
        {
            return type == "R" || type == "K";
        }

        private static BookingFileManualSsr Choose(Dictionary<int, List<BookingFileManualSsr>> entries, int passengerNumber, bool secondary)
        {
            List<BookingFileManualSsr> found;
            if (!entries.TryGetValue(passengerNumber, out found))
            {
                return null;
            }

            return secondary && found.Count > 1 ? found[1] : found[0];
        }

        private static string Describe(Dictionary<int, List<BookingFileManualSsr>> entries, int index)
        {
            return string.Join(Environment.NewLine, entries.Where(e => e.Value.Count > index).Select(e => e.Value[index].Text));
        }

        private static void Add(Dictionary<int, List<BookingFileManualSsr>> entries, int passengerNumber, BookingFileManualSsr ssr)
        {
            List<BookingFileManualSsr> found;
            if (!entries.TryGetValue(passengerNumber, out found))
            {
                entries[passengerNumber] = found = new List<BookingFileManualSsr>();
            }

            found.Add(ssr);
        }

        /// <summary>
        /// The passenger an entry belongs to; an entry with no passenger belongs to the only
        /// passenger of the booking file, or to none (0).
        /// </summary>
        private static int PassengerNumber(BookingFileManualSsr ssr, BookingFile bookingFile)
        {
            if (ssr.Passenger != null)
            {
                return ssr.Passenger.PassengerNumber;
            }

            return bookingFile.Passengers.Count == 1 ? bookingFile.Passengers[0].PassengerNumber : 0;
        }

        private static string FirstNonEmpty(string value, string otherwise)
        {
            return string.IsNullOrEmpty(value) ? otherwise : value;
        }

        private static Country FindCountry(string code)
        {
            return string.IsNullOrEmpty(code) ? null : Country.Find(code);
        }

        private static SsrGender FindGender(string code)
        {
            return ApisSettings.GenderList == null ? null : ApisSettings.GenderList.FirstOrDefault(g => g.Code == code);
        }

        /// <summary>
        /// A host date (DDMMMYY or DDMMMYYYY) as the agent's culture writes it, which the document
        /// blocks read back; any other text as it is.
        /// </summary>
        private static string InputDate(string hostDate)
        {
            DateTime date;
            if (DateTime.TryParseExact(hostDate, new[] { "ddMMMyy", "ddMMMyyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date.ToString("d", CultureInfo.CurrentCulture);
            }

            return hostDate;
        }
    }
}
