using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace Fenvato.Smartpoint.Enterprise.Model
{
	/// <summary>
	/// One field definition with its format for each of the two reservation systems, Apollo and
	/// Elsavan.
	/// </summary>
	[Serializable]
    [DataContract]
    public class TIDCode
    {
        [DataMember]
        [Key]
        public long Id { get; set; }

        /// <summary>
        /// Nullable, so a code may exist without a TID.
        /// </summary>
        [DataMember]
        public long? TID { get; set; }
        
        [DataMember]
        [MaxLength(500)]
        public string FieldName { get; set; }

       [DataMember]
        [MaxLength(500)]
        public string LibraryClassName { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string ApolloFormat { get; set; }

       [DataMember]
        [MaxLength(100)]
        public string ElsavanFormat { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string Comments { get; set; }

    }
}
