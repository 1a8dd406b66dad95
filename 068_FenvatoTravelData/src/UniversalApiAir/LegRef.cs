using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System;

namespace Fenvato.TravelData.UniversalApiAir
{
    [GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public partial class LegRef {
        
        private string keyField;
        
        [XmlAttributeAttribute()]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
}
