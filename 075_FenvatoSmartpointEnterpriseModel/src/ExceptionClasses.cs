using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for ExceptionClasses 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class ExceptionClasses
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
		[Required(AllowEmptyStrings = true)]
		[MaxLength(4)]
	    public string Code {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property Vendor_Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long Vendor_Id {get; set;}
	
	/// <summary>
		///Property CabinClass_Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long CabinClass_Id {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// Both CabinClass_Id and Vendor_Id are non-nullable, so each exception class needs an
		/// existing cabin class and vendor to be saved.
		/// </summary>
		[ForeignKey("CabinClass_Id")]
		public virtual CabinClasses CabinClass
        {
            get; set;
        }
		/// <summary>
		/// Neither navigation is serialized; only the two key values travel with the data contract.
		/// </summary>
		[ForeignKey("Vendor_Id")]
		public virtual Vendors Vendor
        {
            get; set;
        }
        #endregion



    }
    
}
