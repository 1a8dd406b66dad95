using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for ExternalConnection 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class ExternalConnection:BaseEntityAggregate
    {
    
    
        #region properties
	
	/// <summary>
		///Property WebServiceURL that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string WebServiceURL {get; set;}
	
	/// <summary>
		///Property WebMethod that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string WebMethod {get; set;}
	
	/// <summary>
		///Property Namespace that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string Namespace {get; set;}
	
	/// <summary>
		///Property SOAPNamespace that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string SOAPNamespace {get; set;}
	
	/// <summary>
		///Property Cached that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[DefaultValue("True")]
        public bool Cached {get; set;}
	
	/// <summary>
		///Property RequestObjectName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string RequestObjectName {get; set;}
	
	/// <summary>
		///Property RequestObjectNamespace that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string RequestObjectNamespace {get; set;}
	
	/// <summary>
		///Property ResponseNodeName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string ResponseNodeName {get; set;}
	
	/// <summary>
		///Property ResponseTextName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string ResponseTextName {get; set;}
	
	/// <summary>
		///Property ResponseValueName that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string ResponseValueName {get; set;}
	
	/// <summary>
		///Property RowOrder that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public int? RowOrder {get; set;}
	
	/// <summary>
		///Property IsList that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? IsList {get; set;}
	
	/// <summary>
		///Property IsDefaultValueListInPlugin that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public bool? IsDefaultValueListInPlugin {get; set;}
	
	/// <summary>
		///Property ControlIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? ControlIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// ControlIdFky is nullable, so a connection may exist without a control; the navigation is
		/// not serialized.
		/// </summary>
		[ForeignKey("ControlIdFky")]
		public virtual Control Control
        {
            get; set;
        }

		/// <summary>
		/// ExternalConnectionParameter is the only collection the constructor initializes; it
		/// starts empty on a new instance.
		/// </summary>
		public virtual ICollection<ExternalConnectionParameter> ExternalConnectionParameter
	    {
				get; set;
	    }	

		/// <summary>
		/// TicketModifier, AccountActivityAction and CorporateAccountSessionVariable are not
		/// assigned in the constructor, so they are null on a new instance until EF loads them.
		/// </summary>
		public virtual ICollection<TicketModifier> TicketModifier
	    {
				get; set;
	    }	

		public virtual ICollection<AccountActivityAction> AccountActivityAction
	    {
				get; set;
	    }	

		/// <summary>
		/// This is the inverse of CorporateAccountSessionVariable.ExternalConnection, whose key is
		/// nullable, so a connection may have no session variables.
		/// </summary>
		public virtual ICollection<CorporateAccountSessionVariable> CorporateAccountSessionVariable
	    {
				get; set;
	    }	
        #endregion

        /// <summary>
        /// Only the parameter set is created here; code that adds to the other three collections on
        /// a fresh object must create them first.
        /// </summary>
        public ExternalConnection()
        {
				// A HashSet holds a given parameter instance once, so a repeated add leaves one
				// entry.
				ExternalConnectionParameter = new HashSet<ExternalConnectionParameter>();
        }
    }
    
}
