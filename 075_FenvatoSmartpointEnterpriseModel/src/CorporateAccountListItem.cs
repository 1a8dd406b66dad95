using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CorporateAccountListItem 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CorporateAccountListItem:BaseEntityAggregate,IBaseNullableFlow
    {
    
    
        #region properties
	
	/// <summary>
		///Property Code that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string Code {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property CorporateAccountIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? CorporateAccountIdFky {get; set;}
	
	/// <summary>
		///Property CorporateAccountReasonCodeIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? CorporateAccountReasonCodeIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// CorporateAccountIdFky is nullable, so a list item may exist without an account;
		/// CorporateAccountReasonCodeIdFky has no navigation here and is kept as a plain value.
		/// </summary>
		[ForeignKey("CorporateAccountIdFky")]
		public virtual CorporateAccount CorporateAccount
        {
            get; set;
        }
        #endregion

    }
    
}
