using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// The passenger's primary travel document (SSR DOCS): document type, issuing country,
    /// number, nationality, date of birth, gender, expiry date, names and the multiple passport
    /// holder indicator (H).
    /// </summary>
    public class DocsPrimaryModel : BaseSSRModel
    {
        private ComboElement documentType;
        private Country issueCountry;
        private string documentNumber = string.Empty;
        private Country nationality;
        private string dateOfBirth = string.Empty;
        private SsrGender gender;
        private string documentExpiryDate = string.Empty;
        private string surName = string.Empty;
        private string firstName = string.Empty;
        private string secondName = string.Empty;
        private string multiplePassportHolder = string.Empty;

        public ComboElement DocumentType
        {
            get { return documentType; }
            set { documentType = value; OnPropertyChanged("DocumentType"); }
        }

        public Country IssueCountry
        {
            get { return issueCountry; }
            set { issueCountry = value; OnPropertyChanged("IssueCountry"); }
        }

        public string DocumentNumber
        {
            get { return documentNumber; }
            set { documentNumber = value ?? string.Empty; OnPropertyChanged("DocumentNumber"); }
        }

        public Country Nationality
        {
            get { return nationality; }
            set { nationality = value; OnPropertyChanged("Nationality"); }
        }

        /// <summary>
        /// Gets or sets the date of birth; a date typed in any form the user's culture reads is
        /// kept as DDMMMYY, anything else as typed with <see cref="IsInvalidDateOfBirth"/> set.
        /// </summary>
        public string DateOfBirth
        {
            get { return dateOfBirth; }
            set
            {
                string date = value ?? string.Empty;
                IsInvalidDateOfBirth = ValidateInputDateAndConvertToSsrFormat(ref date);
                dateOfBirth = date;
                OnPropertyChanged("DateOfBirth");
            }
        }

        public bool IsInvalidDateOfBirth { get; private set; }

        public SsrGender Gender
        {
            get { return gender; }
            set { gender = value; OnPropertyChanged("Gender"); }
        }

        /// <summary>
        /// Gets or sets the expiry date, kept as <see cref="DateOfBirth"/> is.
        /// </summary>
        public string DocumentExpiryDate
        {
            get { return documentExpiryDate; }
            set
            {
                string date = value ?? string.Empty;
                IsInvalidDocumentExpiryDate = ValidateInputDateAndConvertToSsrFormat(ref date);
                documentExpiryDate = date;
                OnPropertyChanged("DocumentExpiryDate");
            }
        }

        public bool IsInvalidDocumentExpiryDate { get; private set; }

        public string SurName
        {
            get { return surName; }
            set { surName = value ?? string.Empty; OnPropertyChanged("SurName"); }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value ?? string.Empty; OnPropertyChanged("FirstName"); }
        }

        public string SecondName
        {
            get { return secondName; }
            set { secondName = value ?? string.Empty; OnPropertyChanged("SecondName"); }
        }

        /// <summary>
        /// Gets or sets "H" when the passenger holds more than one passport, else empty.
        /// </summary>
        public string MultiplePassportHolder
        {
            get { return multiplePassportHolder; }
            set { multiplePassportHolder = value ?? string.Empty; OnPropertyChanged("MultiplePassportHolder"); }
        }
    }
}
