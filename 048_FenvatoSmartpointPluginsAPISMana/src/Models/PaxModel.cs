/*
 * Holds one passenger's name parts, number and six document records, and raises PropertyChanged
 * when the names or records are set so bound views can refresh. Each record getter builds its
 * model on first read and tags it with a fixed XmlName, so a read never returns null.
 * GetEnabledSSR reads all six records through those getters, which also creates any record not yet
 * built. It then returns the enabled records in a fixed order.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    public sealed class PaxModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by the Name, MiddleName and SurName setters and by the six record setters, on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private string name;
        private string middleName;
        private string surName;

        public string Name
        {
            get { return this.name; }
            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public string MiddleName
        {
            get { return this.middleName; }
            set
            {
                this.middleName = value;
                this.OnPropertyChanged("MiddleName");
            }
        }

        public string SurName
        {
            get { return this.surName; }
            set
            {
                this.surName = value;
                this.OnPropertyChanged("SurName");
            }
        }

        /// <summary>
        /// Unlike the other properties, setting this never raises PropertyChanged.
        /// </summary>
        public int PassengerNumber { get; set; }

        private DocsPrimaryModel docsPrimary;

        public DocsPrimaryModel DocsPrimary
        {
            // If a setter stored null, the next read builds a fresh default record with the same
            // XmlName, so callers cannot observe null.
            get { return docsPrimary ?? (docsPrimary = new DocsPrimaryModel { XmlName = "SSRDOCS_PRIMARY" }); }
            set
            {
                docsPrimary = value;
                this.OnPropertyChanged("DocsPrimary");
            }
        }

        private DocsTSAVisaModel docsTsaVisa;

        public DocsTSAVisaModel DocsTsaVisa
        {
            get { return docsTsaVisa ?? (docsTsaVisa = new DocsTSAVisaModel { XmlName = "SSRDOCS_TSA" }); }
            set
            {
                this.docsTsaVisa = value;
                this.OnPropertyChanged("DocsTsaVisa");
            }
        }

        private DocoVisaModel docoVisa;

        public DocoVisaModel DocoVisa
        {
            get { return docoVisa ?? (docoVisa = new DocoVisaModel { XmlName = "SSRDOCO_VISA" }); }
            set
            {
                this.docoVisa = value;
                this.OnPropertyChanged("DocoVisa");
            }
        }

        private DocoRedressModel docoRedress;

        public DocoRedressModel DocoRedress
        {
            get { return docoRedress ?? (docoRedress = new DocoRedressModel { XmlName = "SSRDOCO_REDRESS" }); }
            set
            {
                this.docoRedress = value;
                this.OnPropertyChanged("DocoRedress");
            }
        }

        private DocaAddressModel docaDestinationAddress;

        public DocaAddressModel DocaDestinationAddress
        {
            // Destination and home addresses share DocaAddressModel and differ only in the XmlName
            // each one is tagged with.
            get { return docaDestinationAddress ?? (docaDestinationAddress = new DocaAddressModel { XmlName = "SSRDOCA_DESTINATION" }); }
            set
            {
                this.docaDestinationAddress = value;
                this.OnPropertyChanged("DocaDestinationAddress");
            }
        }

        private DocaAddressModel docaHomeAddress;

        public DocaAddressModel DocaHomeAddress
        {
            get { return docaHomeAddress ?? (docaHomeAddress = new DocaAddressModel { XmlName = "SSRDOCA_HOME" }); }
            set
            {
                this.docaHomeAddress = value;
                this.OnPropertyChanged("DocaHomeAddress");
            }
        }

        public PaxModel()
        {
            // These assignments go through the setters, but no handler can be attached yet, so the
            // null check in OnPropertyChanged keeps them silent.
            this.Name = string.Empty;
            this.MiddleName = string.Empty;
            this.SurName = string.Empty;
            this.PassengerNumber = 0;
        }

        /// <summary>
        /// Builds a new list on each call, which is empty when nothing is enabled. For example, if
        /// only DocoVisa and DocaHomeAddress are enabled, the result is [DocoVisa,
        /// DocaHomeAddress].
        /// </summary>
        public List<BaseSSRModel> GetEnabledSSR()
        {
            var ssrList = new List<BaseSSRModel>();
            if (this.DocsPrimary.IsEnabled)
                ssrList.Add(this.DocsPrimary);
            if (this.DocsTsaVisa.IsEnabled)
                ssrList.Add(this.DocsTsaVisa);
            if (this.DocoVisa.IsEnabled)
                ssrList.Add(this.DocoVisa);
            if (this.DocoRedress.IsEnabled)
                ssrList.Add(this.DocoRedress);
            if (this.DocaDestinationAddress.IsEnabled)
                ssrList.Add(this.DocaDestinationAddress);
            if (this.DocaHomeAddress.IsEnabled)
                ssrList.Add(this.DocaHomeAddress);
            return ssrList;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first, so that a handler removed between the check and the
            // call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
