using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// The passenger's other travel information (SSR DOCO visa): place of birth, document type
    /// (V for a visa), visa number, place and date of issue, the country the visa is for, its
    /// expiry date when it shows one, and the infant indicator (I).
    /// </summary>
    public class DocoVisaModel : BaseSSRModel
    {
        private Country placeOfBirth;
        private ComboElement documentType;
        private string visaDocumentNumber = string.Empty;
        private Country placeOfIssue;
        private string dateOfIssue = string.Empty;
        private Country visaApplicableCountry;
        private string documentExpiryDate = string.Empty;
        private bool isExpiryDateVisible;
        private string infant = string.Empty;

        public Country PlaceOfBirth
        {
            get { return placeOfBirth; }
            set { placeOfBirth = value; OnPropertyChanged("PlaceOfBirth"); }
        }

        public ComboElement DocumentType
        {
            get { return documentType; }
            set { documentType = value; OnPropertyChanged("DocumentType"); }
        }

        public string VisaDocumentNumber
        {
            get { return visaDocumentNumber; }
            set { visaDocumentNumber = value ?? string.Empty; OnPropertyChanged("VisaDocumentNumber"); }
        }

        public Country PlaceOfIssue
        {
            get { return placeOfIssue; }
            set { placeOfIssue = value; OnPropertyChanged("PlaceOfIssue"); }
        }

        /// <summary>
        /// Gets or sets the date of issue, kept as DDMMMYY when it reads as a date.
        /// </summary>
        public string DateOfIssue
        {
            get { return dateOfIssue; }
            set
            {
                string date = value ?? string.Empty;
                IsInvalidDateOfIssue = ValidateInputDateAndConvertToSsrFormat(ref date);
                dateOfIssue = date;
                OnPropertyChanged("DateOfIssue");
            }
        }

        public bool IsInvalidDateOfIssue { get; private set; }

        public Country VisaApplicableCountry
        {
            get { return visaApplicableCountry; }
            set { visaApplicableCountry = value; OnPropertyChanged("VisaApplicableCountry"); }
        }

        /// <summary>
        /// Gets or sets the visa's expiry date, kept as DDMMMYY when it reads as a date.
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

        /// <summary>
        /// Gets or sets whether the visa shows an expiry date, which then has to be entered.
        /// </summary>
        public bool IsExpiryDateVisible
        {
            get { return isExpiryDateVisible; }
            set { isExpiryDateVisible = value; OnPropertyChanged("IsExpiryDateVisible"); }
        }

        /// <summary>
        /// Gets or sets "I" when the information is the infant's, else empty.
        /// </summary>
        public string Infant
        {
            get { return infant; }
            set { infant = value ?? string.Empty; OnPropertyChanged("Infant"); }
        }
    }
}
