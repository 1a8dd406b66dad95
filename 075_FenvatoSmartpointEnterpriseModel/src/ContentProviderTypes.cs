using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for ContentProviderTypes 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class ContentProviderTypes
    {
        #region properties
	
	/// <summary>
		///Property Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Key]
        public long Id {get; set;}
	
	/// <summary>
		///Property Code that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = false)]
	    public string Code {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = false)]
	    public string Description {get; set;}
	    #endregion 


    }
    
}
