using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Entity class for DocumentEntryFormat 
    ///</summary> 
    [Serializable]
    [DataContract]
    public class DocumentEntryFormat:BaseEntityAggregate
    {
        #region properties
	
	/// <summary>
		///Property CommandPattern that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(500)]
	    public string CommandPattern {get; set;}
	
	/// <summary>
		///Property EntryType that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(50)]
	    public string EntryType {get; set;}
	
	/// <summary>
		///Property Title that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
		[MaxLength(100)]
	    public string Title {get; set;}
	
	/// <summary>
		///Property Host that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public int Host {get; set;}
	
	/// <summary>
		///Property DocumentOptionForFareIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? DocumentOptionForFareIdFky {get; set;}
	
	/// <summary>
		///Property BenchmarkingRuleIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? BenchmarkingRuleIdFky {get; set;}
	
	/// <summary>
		///Property PreferenceRuleIdFky that represents the property of its domain object and is accessed  with EntityProperty 
		///</summary>
		[DataMember]
        public long? PreferenceRuleIdFky {get; set;}
	    #endregion 
        #region navigation properties

		/// <summary>
		/// All three parent keys are nullable and independent, so one format row can hang off a
		/// benchmarking rule, a preference rule, a fare document option, any mix of them, or none.
		/// </summary>
		[ForeignKey("BenchmarkingRuleIdFky")]
		public virtual BenchmarkingRule BenchmarkingRule
        {
            get; set;
        }
		/// <summary>
		/// The navigation is not a DataMember; a serialized format carries only
		/// PreferenceRuleIdFky.
		/// </summary>
		[ForeignKey("PreferenceRuleIdFky")]
		public virtual PreferenceRule PreferenceRule
        {
            get; set;
        }
		/// <summary>
		/// DocumentOptionForFare owns this side through its DocumentEntryFormat collection, linked
		/// by DocumentOptionForFareIdFky.
		/// </summary>
		[ForeignKey("DocumentOptionForFareIdFky")]
		public virtual DocumentOptionForFare DocumentOptionForFare
        {
            get; set;
        }
        #endregion

    }
    
}
