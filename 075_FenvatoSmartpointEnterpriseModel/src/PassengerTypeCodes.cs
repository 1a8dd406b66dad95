/*
 * Holds a passenger type code of up to three characters with an optional description, and its
 * links to rules and associations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]

    public class PassengerTypeCodes : BaseEntity
    {

        public PassengerTypeCodes()
        {
            // Only Rules is created here. PtcAssociations and TourPtcAssociations stay null on a
            // new instance until they are assigned, so code that adds to them must check for null
            // first.
            this.Rules = new HashSet<Rules>();
        }
        #region Properties
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(3)]
        public string Ptc { get; set; }
        #endregion

        #region Navigation Properties
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<PtcAssociations> PtcAssociations{ get; set; }
        public virtual ICollection<PtcAssociations> TourPtcAssociations { get; set; }


        #endregion
    }

}
