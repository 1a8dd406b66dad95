using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for Countries 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class Countries:BaseEntity
    {
    
    
        #region properties
	
	/// <summary>
		///Property CountryCode that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
		[MaxLength(4)]
	    public string CountryCode {get; set;}
	
	/// <summary>
		///Property CountryName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
		[MaxLength(100)]
	    public string CountryName {get; set;}
	    #endregion 

        #region navigation properties


		/// <summary>
		/// These collections are not DataMembers, so a serialized country carries only its own code
		/// and name.
		/// </summary>
		public virtual ICollection<Iatas> Iatas
	    {
				get; set;
	    }	

		public virtual ICollection<PseudoCityCodes> PseudoCityCodes
	    {
				get; set;
	    }	
        #endregion

        /// <summary>
        /// Both collections start empty so children can be added to a new country without a null
        /// check.
        /// </summary>
        public Countries()
        {
				Iatas = new HashSet<Iatas>();
				PseudoCityCodes = new HashSet<PseudoCityCodes>();
        }
    }
    
}
