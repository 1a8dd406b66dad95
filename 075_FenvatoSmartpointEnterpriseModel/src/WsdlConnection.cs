using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main Wsdl Connections Entity
    /// </summary>
    [Serializable]
    [DataContract]
    public class WsdlConnection : BaseEntityAggregate
    {
        /// <summary>
        /// Constructor to deal with child collection
        /// </summary>
        public WsdlConnection()
        {
            // Start with an empty set so connection parameters can be added to a new connection at
            // once. WsdlFileName and WsdlFileContent have no length limit. The URL, method and
            // namespace fields fit 500 characters, and the three response names fit only 50.
            // Cached is a plain bool, so a new instance starts false in memory; its DefaultValue
            // attribute does not change that. ProductIdFky is nullable, so a connection can exist
            // without a product. RowOrder is nullable as well, so code that orders by it must
            // handle rows where it is null.
            this.WsdlConnectionParameter = new HashSet<WsdlConnectionParameter>();
        }

        /// <summary>
        /// Wsdl File Name 
        /// </summary>
        [DataMember(Name = "WsdlFileName")]
        public string WsdlFileName { get; set; }

        /// <summary>
        /// Content of the uploaded Wsdl File
        /// </summary>
        [DataMember(Name = "WsdlFileContent")]
        public string WsdlFileContent { get; set; }

        /// <summary>
        /// Web Service URL
        /// </summary>
        [DataMember(Name = "WebServiceURL")]
        [MaxLength(500)]
        public string WebServiceURL { get; set; }

        /// <summary>
        /// Web Method from the WSDL file with which communication will happen
        /// </summary>
        [DataMember(Name = "WebMethod")]
        [MaxLength(500)]
        public string WebMethod { get; set; }

        /// <summary>
        /// Web Method Namespace
        /// </summary>
        [DataMember(Name = "Namespace")]
        [MaxLength(500)]
        public string Namespace { get; set; }

        /// <summary>
        /// SOAP Namespace
        /// </summary>
        [DataMember(Name = "SOAPNamespace")]
        [MaxLength(500)]
        public string SOAPNamespace { get; set; }

        /// <summary>
        /// Use Cached Copy of the WSDL file (true) or fetch from Web Service URL (false)
        /// </summary>
        [DataMember(Name = "Cached")]
        [DefaultValue("True")]
        public bool Cached { get; set; }

        /// <summary>
        /// Request object name in the WSDL
        /// </summary>
        [DataMember(Name = "RequestObjectName")]
        [MaxLength(500)]
        public string RequestObjectName { get; set; }

        /// <summary>
        /// Request object namespace in the WSDL
        /// </summary>
        [DataMember(Name = "RequestObjectNamespace")]
        [MaxLength(500)]
        public string RequestObjectNamespace { get; set; }

        /// <summary>
        /// Name by which the Wsdl Action is identified
        /// </summary>
        [DataMember(Name = "ResponseNodeName")]
        [MaxLength(50)]
        public string ResponseNodeName { get; set; }

        /// <summary>
        /// Name by which the Service knows the Wsdl Action
        /// </summary>
        [DataMember(Name = "ResponseTextName")]
        [MaxLength(50)]
        public string ResponseTextName { get; set; }

        /// <summary>
        /// Name of the Wsdl Action in Smartpoint
        /// </summary>
        [DataMember(Name = "ResponseValueName")]
        [MaxLength(50)]
        public string ResponseValueName { get; set; }

        /// <summary>
        /// Used to Generate XML from table data
        /// </summary>
        [DataMember(Name = "RowOrder")]
        public int? RowOrder { get; set; }

        /// <summary>
        /// Foreign key to table Product
        /// </summary>
        [DataMember(Name = "ProductIdFky")]
        public long? ProductIdFky { get; set; }

        /// <summary>
        /// Product forign key navigation property for Entity Framework
        /// </summary>
        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }

        /// <summary>
        /// Collection of the child class - Connection Parameters for dynamic population of fields
        /// </summary>
        public virtual ICollection<WsdlConnectionParameter> WsdlConnectionParameter { get; set; }
    }
}
