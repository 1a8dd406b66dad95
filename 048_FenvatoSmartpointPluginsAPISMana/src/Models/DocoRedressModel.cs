using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// The passenger's redress or known traveler number (SSR DOCO with type R or K), the country
    /// that issued it and the infant indicator (I).
    /// </summary>
    public class DocoRedressModel : BaseSSRModel
    {
        private ComboElement documentType;
        private string redressNumber = string.Empty;
        private Country redressCountry;
        private string infant = string.Empty;

        public ComboElement DocumentType
        {
            get { return documentType; }
            set { documentType = value; OnPropertyChanged("DocumentType"); }
        }

        public string RedressNumber
        {
            get { return redressNumber; }
            set { redressNumber = value ?? string.Empty; OnPropertyChanged("RedressNumber"); }
        }

        public Country RedressCountry
        {
            get { return redressCountry; }
            set { redressCountry = value; OnPropertyChanged("RedressCountry"); }
        }

        public string Infant
        {
            get { return infant; }
            set { infant = value ?? string.Empty; OnPropertyChanged("Infant"); }
        }
    }
}
