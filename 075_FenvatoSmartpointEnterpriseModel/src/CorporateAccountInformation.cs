using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for CorporateAccountInformation 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class CorporateAccountInformation:BaseEntityAggregate,IBaseNullableFlow
    {
        #region properties
	
	/// <summary>
		///Property AccountInformationDetails that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public string AccountInformationDetails {get; set;}
	
	/// <summary>
		///Property CorporateAccountIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? CorporateAccountIdFky {get; set;}
	
	/// <summary>
		///Property ListItemIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? ListItemIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// Both keys are nullable, so a row may exist with no account or no list item; these
		/// relationships are optional.
		/// </summary>
		[ForeignKey("CorporateAccountIdFky")]
		public virtual CorporateAccount CorporateAccount
        {
            get; set;
        }
		/// <summary>
		/// The navigation is not serialized; only ListItemIdFky travels in the data contract.
		/// </summary>
		[ForeignKey("ListItemIdFky")]
		public virtual ListItem ListItem
        {
            get; set;
        }
        #endregion
    }
    
}
