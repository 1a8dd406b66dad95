using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for AuditLowCostBooking 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class AuditLowCostBooking
    {
        #region properties
	
	/// <summary>
		///Property Id that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Key]
        public long Id {get; set;}
	
	/// <summary>
		///Property VendorLocator that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string VendorLocator {get; set;}
	
	/// <summary>
		///Property ElsavanLocator that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string ElsavanLocator {get; set;}
	
	/// <summary>
		///Property ProviderLocator that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string ProviderLocator {get; set;}
	
	/// <summary>
		///Property AirVendor that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string AirVendor {get; set;}
	
	/// <summary>
		///Property StartPoint that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string StartPoint {get; set;}
	
	/// <summary>
		///Property EndPoint that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string EndPoint {get; set;}
	
	/// <summary>
		///Property Status that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public string Status {get; set;}
	
	/// <summary>
		///Property PCC that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[Required(AllowEmptyStrings = true)]
	    public string PCC {get; set;}
	
	/// <summary>
		///Property StartDate that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.DateTime StartDate {get; set;}
	
	/// <summary>
		///Property DateOfIssue that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public System.DateTime DateOfIssue {get; set;}
	
	/// <summary>
		///Property TotalBaseFareAmount that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public decimal TotalBaseFareAmount {get; set;}
	
	/// <summary>
		///Property TotalTaxAmt that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public decimal TotalTaxAmt {get; set;}
	
	/// <summary>
		///Property TotalAmount that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public decimal TotalAmount {get; set;}
	
	/// <summary>
		///Property NumPax that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public int NumPax {get; set;}
	    #endregion 


    }
    
}
