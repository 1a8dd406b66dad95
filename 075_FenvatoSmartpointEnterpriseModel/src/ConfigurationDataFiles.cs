/*
 * Stores a named data file together with its whole content as text; neither string has a length
 * limit or a Required attribute.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [Serializable]
    public class ConfigurationDataFiles : BaseEntity
    {
        [DataMember]
        public string DataFileName { get; set; }

        [DataMember]
        public string FileContent { get; set; }
    }
}
