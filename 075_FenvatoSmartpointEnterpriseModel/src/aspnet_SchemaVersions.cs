/*
 * Maps a table of feature schema versions whose key combines Feature and CompatibleSchemaVersion.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{

    public class aspnet_SchemaVersions
    {
        /// <summary>
        /// Column Order puts Feature first and CompatibleSchemaVersion second in the composite key.
        /// </summary>
        [DataMember]
        [Key]
        [Column(Order = 0)]
        public string Feature { get; set; }

        [DataMember]
        [Key]
        [Column(Order = 1)]
        public string CompatibleSchemaVersion { get; set; }

        [DataMember]
        public bool IsCurrentVersion { get; set; }
    }

}
