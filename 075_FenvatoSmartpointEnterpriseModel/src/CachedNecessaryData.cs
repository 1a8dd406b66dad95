using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CachedNecessaryData 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CachedNecessaryData
    {
        #region properties
	
	/// <summary>
		///Property Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Key]
        public long Id {get; set;}
	
	/// <summary>
		///Property Value that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Value {get; set;}
	
	/// <summary>
		///Property LastUpdate that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.DateTime LastUpdate {get; set;}
	
	/// <summary>
		///Property Name that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Name {get; set;}
	
	/// <summary>
		///Property ProviderIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
	    public long ProviderIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// ProviderIdFky is a non-nullable long, so each cached entry must belong to a provider; EF
		/// treats this relationship as required.
		/// </summary>
		[ForeignKey("ProviderIdFky")]
		public virtual Provider Provider
        {
            // This navigation is not a DataMember, so serialized copies carry only ProviderIdFky
            // and the provider has to be reloaded on the receiving side.
            get; set;
        }
        #endregion

    }
    
}
