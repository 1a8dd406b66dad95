using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// The passenger's Secure Flight data (SSR DOCS without a document): date of birth, gender
    /// and names as on the travel document.
    /// </summary>
    public class DocsTSAVisaModel : BaseSSRModel
    {
        private string dateOfBirth = string.Empty;
        private SsrGender gender;
        private string surName = string.Empty;
        private string firstName = string.Empty;
        private string secondName = string.Empty;

        /// <summary>
        /// Gets or sets the date of birth, kept as DDMMMYY when it reads as a date.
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
    }
}
