using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for DocumentOptionForFare 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class DocumentOptionForFare : BaseEntityAggregate, IBaseNullableFlow
    {
    
    
        #region properties
	
	/// <summary>
		///Property IsApollo that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? IsApollo {get; set;}
	
	/// <summary>
		///Property Title that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string Title {get; set;}
	
	/// <summary>
		///Property CorporateAccountIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? CorporateAccountIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// CorporateAccountIdFky is nullable, so a fare document option may stand without an
		/// account.
		/// </summary>
		[ForeignKey("CorporateAccountIdFky")]
		public virtual CorporateAccount CorporateAccount
        {
            get; set;
        }

		public virtual ICollection<DocumentEntryFormat> DocumentEntryFormat
	    {
				get; set;
	    }	
        #endregion

        /// <summary>
        /// The child set starts empty so entry formats can be added before the option is saved.
        /// </summary>
        public DocumentOptionForFare()
        {
				DocumentEntryFormat = new HashSet<DocumentEntryFormat>();
        }
    }
    
}
