using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for ConfigurationAction 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class ConfigurationAction:BaseEntityAggregate
    {
        #region properties
	
	/// <summary>
		///Property Sequence that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public int? Sequence {get; set;}
	
	/// <summary>
		///Property ButtonType that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(200)]
	    public string ButtonType {get; set;}
	
	/// <summary>
		///Property HostCommand that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(200)]
	    public string HostCommand {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property TemplateIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? TemplateIdFky {get; set;}
	    #endregion 


    }
    
}
