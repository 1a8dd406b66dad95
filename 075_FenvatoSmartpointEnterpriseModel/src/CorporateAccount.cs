using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CorporateAccount 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CorporateAccount:BaseEntityAggregate
    {
    
    
        #region properties
	
	/// <summary>
		///Property AccountName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(150)]
	    public string AccountName {get; set;}
	
	/// <summary>
		///Property BarIdentifier that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(150)]
	    public string BarIdentifier {get; set;}
	
	/// <summary>
		///Property ParIdentifier that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string ParIdentifier {get; set;}
	
	/// <summary>
		///Property Description that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string Description {get; set;}
	
	/// <summary>
		///Property CaptionButton that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(150)]
	    public string CaptionButton {get; set;}
	
	/// <summary>
		///Property ThirdPartyURL that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(2083)]
	    public string ThirdPartyURL {get; set;}
	
	/// <summary>
		///Property AllowNonProfileTraveller that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? AllowNonProfileTraveller {get; set;}
	
	/// <summary>
		///Property AllowParCreation that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? AllowParCreation {get; set;}
	
	/// <summary>
		///Property UseDefaultNonConfigItem that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? UseDefaultNonConfigItem {get; set;}
	
	/// <summary>
		///Property IsViewEditHostCommandEnable that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? IsViewEditHostCommandEnable {get; set;}
	
	/// <summary>
		///Property AllowThirdPartyParCreation that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? AllowThirdPartyParCreation {get; set;}
	
	/// <summary>
		///Property DefaultUrl that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(2083)]
	    public string DefaultUrl {get; set;}
	
	/// <summary>
		///Property ApplyAutomatic that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool ApplyAutomatic {get; set;}
	    #endregion 

        #region navigation properties


		/// <summary>
		/// None of the collection navigations is a DataMember, so a serialized account carries none
		/// of its children.
		/// </summary>
		public virtual ICollection<AccountActivity> AccountActivity
	    {
				get; set;
	    }	

		public virtual ICollection<AccountActivityAction> AccountActivityAction
	    {
				get; set;
	    }	

		public virtual ICollection<CorporateAccountInformation> CorporateAccountInformation
	    {
				get; set;
	    }	

		public virtual ICollection<CorporateAccountListItem> CorporateAccountListItem
	    {
				get; set;
	    }	

		public virtual ICollection<CorporateAccountSessionVariable> CorporateAccountSessionVariable
	    {
				get; set;
	    }	

	/// <summary>
	/// MenuFlowIdFky is nullable, so an account may have no menu flow; it is declared here among
	/// the navigations but it is a DataMember and is serialized with the account.
	/// </summary>
	[DataMember]
	    public long? MenuFlowIdFky{get; set;}

		/// <summary>
		/// The navigation is not a DataMember; only MenuFlowIdFky crosses a data contract boundary.
		/// </summary>
		[ForeignKey("MenuFlowIdFky")]
		public virtual MenuFlow MenuFlow
        {
            get; set;
        }
		public virtual ICollection<DocumentOptionForFare> DocumentOptionForFare
	    {
				get; set;
	    }	

		public virtual ICollection<BenchmarkingRule> BenchmarkingRule
	    {
				get; set;
	    }	

		public virtual ICollection<Benchmarking> Benchmarking
	    {
				get; set;
	    }	

		public virtual ICollection<TicketModifier> TicketModifier
	    {
				get; set;
	    }	

		public virtual ICollection<ProfileMoveElement> ProfileMoveElement
	    {
				get; set;
	    }	

		public virtual ICollection<PreferenceRule> PreferenceRule
	    {
				get; set;
	    }	
        #endregion

        /// <summary>
        /// Every collection starts as an empty HashSet, so code can add children to a new account
        /// without a null check; EF fills or replaces them when it loads.
        /// </summary>
        public CorporateAccount()
        {
				// A HashSet skips an entity that is already in it by reference, so adding the same
				// child twice leaves one entry.
				AccountActivity = new HashSet<AccountActivity>();
				AccountActivityAction = new HashSet<AccountActivityAction>();
				CorporateAccountInformation = new HashSet<CorporateAccountInformation>();
				CorporateAccountListItem = new HashSet<CorporateAccountListItem>();
				CorporateAccountSessionVariable = new HashSet<CorporateAccountSessionVariable>();
				// DocumentOptionForFare is initialized here like the other collections, so all
				// eleven start empty rather than null.
				DocumentOptionForFare = new HashSet<DocumentOptionForFare>();
				BenchmarkingRule = new HashSet<BenchmarkingRule>();
				Benchmarking = new HashSet<Benchmarking>();
				TicketModifier = new HashSet<TicketModifier>();
				ProfileMoveElement = new HashSet<ProfileMoveElement>();
				PreferenceRule = new HashSet<PreferenceRule>();
        }
    }
    
}
