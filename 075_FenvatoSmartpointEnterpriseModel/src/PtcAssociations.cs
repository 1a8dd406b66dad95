using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Join row pairing two PassengerTypeCodes rows, a passenger type and its tour counterpart. It
    /// has no base entity, so it declares its own key, and both foreign keys point at the same
    /// table.
    /// </summary>
    [DataContract]
    [Serializable()]
    public class PtcAssociations
    {
        /// <summary>
        /// Surrogate key. The same Ptc_Id and TourPtc_Id pair is not made unique, so duplicate
        /// pairings are possible.
        /// </summary>
        [Key]
        [DataMember]
        public long Id { get; set; }

        /// <summary>
        /// Passenger Type Code ID
        /// </summary>
        [DataMember]
        public long Ptc_Id { get; set; }

        /// <summary>
        /// Tour Passenger Type Code ID
        /// </summary>
        [DataMember]
        public long TourPtc_Id { get; set; }

        /// <summary>
        /// Foreign key Passenger Type Code ID
        /// </summary>
        [ForeignKey("Ptc_Id")]
        public PassengerTypeCodes PassengerTypeCode { get; set; }

        /// <summary>
        /// Foreign key Tour Passenger Type Code ID
        /// </summary>
        [ForeignKey("TourPtc_Id")]
        public PassengerTypeCodes TourPassengerTypeCode { get; set; }

    }
}
