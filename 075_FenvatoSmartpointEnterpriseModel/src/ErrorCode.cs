using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for ErrorCode 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class ErrorCode
    {
        #region properties
	
	/// <summary>
		///Property Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Key]
        public long Id {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property Activity that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Activity {get; set;}
	
	/// <summary>
		///Property ApplicationKey that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string ApplicationKey {get; set;}
	
	/// <summary>
		///Property ServiceKey that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string ServiceKey {get; set;}
	
	/// <summary>
		///Property Authorization_Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long Authorization_Id {get; set;}
	
	/// <summary>
		///Property TimeStamp that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.DateTime TimeStamp {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// Authorization_Id is a non-nullable long, so every error code must reference an
		/// authorization; the relationship is required and only the key is serialized.
		/// </summary>
		[ForeignKey("Authorization_Id")]
		public virtual Authorization Authorization
        {
            // Navigation without DataMember, so consumers of the data contract see
            // Authorization_Id but not the loaded authorization.
            get; set;
        }
        #endregion

    }
    
}
