using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CacheLevel2 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CacheLevel2
    {
    
    
        #region properties
	
	/// <summary>
		///Property Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long Id {get; set;}
	
	/// <summary>
		///Property LifeDuration that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.DateTime LifeDuration {get; set;}
	
	/// <summary>
		///Property HashRequest that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string HashRequest {get; set;}
	
	/// <summary>
		///Property TxRequest that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string TxRequest {get; set;}
	
	/// <summary>
		///Property TxResponse that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string TxResponse {get; set;}
	
	/// <summary>
		///Property Pcc that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Pcc {get; set;}
	
	/// <summary>
		///Property FileIdentifier that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.Guid FileIdentifier {get; set;}
	    #endregion 


    }
    
}
