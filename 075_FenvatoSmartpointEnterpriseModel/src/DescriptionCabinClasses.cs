using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for DescriptionCabinClasses 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class DescriptionCabinClasses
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
		///Property CabinClass_Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long CabinClass_Id {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// CabinClass_Id is non-nullable, so every description is tied to one cabin class; only the
		/// key is serialized, not the navigation.
		/// </summary>
		[ForeignKey("CabinClass_Id")]
		public virtual CabinClasses CabinClass
        {
            get; set;
        }
        #endregion

    }
    
}
