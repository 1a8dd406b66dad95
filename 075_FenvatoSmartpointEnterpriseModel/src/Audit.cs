using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for Audit 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class Audit:BaseEntityAggregate
    {
        
    
    
        #region properties
	
	/// <summary>
		///Property ScreenName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string ScreenName {get; set;}
	
	/// <summary>
		///Property TableName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string TableName {get; set;}
	
	/// <summary>
		///Property RowNumber that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string RowNumber {get; set;}
	
	/// <summary>
		///Property Action that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string Action {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property TenantUserIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
	    public long TenantUserIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// TenantUserIdFky is a non-nullable long, so every audit row must point at an existing
		/// tenant user; the relationship is required and a value of zero will not satisfy the
		/// foreign key on save.
		/// </summary>
		[ForeignKey("TenantUserIdFky")]
		public virtual TenantUser TenantUser
        {
            // This navigation has no DataMember attribute, so it is left out of data contract
            // serialization and only the key value travels with the record.
            get; set;
        }
        #endregion


    }
    
}
