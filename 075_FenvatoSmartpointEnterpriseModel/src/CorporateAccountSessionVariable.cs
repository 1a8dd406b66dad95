using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CorporateAccountSessionVariable 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CorporateAccountSessionVariable:BaseEntityAggregate,IBaseFlow
    {
    
    
        #region properties
	
	/// <summary>
		///Property RowOrder that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? RowOrder {get; set;}
	
	/// <summary>
		///Property CorporateAccountIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
	    public long CorporateAccountIdFky {get; set;}
	
	/// <summary>
		///Property SessionVariableIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
	    public long SessionVariableIdFky {get; set;}
	
	/// <summary>
		///Property ExternalConnectionIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? ExternalConnectionIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// Account and session variable keys are non-nullable, so both links are required, while
		/// ExternalConnectionIdFky is nullable and optional.
		/// </summary>
		[ForeignKey("CorporateAccountIdFky")]
		public virtual CorporateAccount CorporateAccount
        {
            get; set;
        }
		[ForeignKey("SessionVariableIdFky")]
		public virtual SessionVariable SessionVariable
        {
            get; set;
        }
		[ForeignKey("ExternalConnectionIdFky")]
		public virtual ExternalConnection ExternalConnection
        {
            get; set;
        }

		public virtual ICollection<SessionVariableDetail> SessionVariableDetail
	    {
				get; set;
	    }	

	/// <summary>
	/// GroupVisibility is the only collection here marked DataMember, so it is serialized with the
	/// row while SessionVariableDetail and Control are not.
	/// </summary>
	[DataMember]
		public virtual ICollection<GroupVisibility> GroupVisibility
	    {
				get; set;
	    }	

		/// <summary>
		/// Control is not assigned in the constructor, so it stays null on a new instance until EF
		/// loads it.
		/// </summary>
		public virtual ICollection<Control> Control
	    {
				get; set;
	    }	
        #endregion

        /// <summary>
        /// Only SessionVariableDetail and GroupVisibility start as empty sets; code touching
        /// Control on a fresh object must check for null.
        /// </summary>
        public CorporateAccountSessionVariable()
        {
				SessionVariableDetail = new HashSet<SessionVariableDetail>();
				GroupVisibility = new HashSet<GroupVisibility>();
        }
    }
    
}
