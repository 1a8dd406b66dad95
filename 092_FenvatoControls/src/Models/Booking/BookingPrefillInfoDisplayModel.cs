/*
 * Base display model that records where prefilled booking data came from and exposes one boolean
 * per BookingDetailsSourceType for binding. The source type is fixed at construction, so the flags
 * never change. OnPropertyChanged is there for derived models such as
 * PrefillCreditCardDisplayModel, which raise it from their own setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Models.Booking
{
    public class BookingPrefillInfoDisplayModel : INotifyPropertyChanged
    {
        public BookingPrefillInfoDisplayModel(BookingDetailsSourceType sourceTypeType)
        {
            SourceTypeType = sourceTypeType;
        }

        public BookingDetailsSourceType SourceTypeType { get; }

        public bool IsDataFromTravelscreen => SourceTypeType == BookingDetailsSourceType.TravelScreen;

        public bool IsDataFromIWF => SourceTypeType == BookingDetailsSourceType.IWF;

        public bool IsDataFromFormOfPayment => SourceTypeType == BookingDetailsSourceType.FormOfPayment;

        public bool IsDataFromRemarks => SourceTypeType == BookingDetailsSourceType.Remarks;

        public bool IsDataFromCommand => SourceTypeType == BookingDetailsSourceType.Command;

        /// <summary>
        /// IsDataFromHdr tests the DefaultTableData member.
        /// </summary>
        public bool IsDataFromHdr => SourceTypeType == BookingDetailsSourceType.DefaultTableData;

        #region Implementation of INotifyPropertyChanged

        /// <summary>
        /// NonSerialized on the event's backing field keeps its subscribers out of serialized
        /// state.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Implementation of INotifyPropertyChanged
    }
}
