namespace Fenvato.UnusedTicketProvider.Custom.UTTService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestData", Namespace="http://schemas.datacontract.org/2004/07/VendorDataAccess")]
    public partial class RequestData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter11Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter12Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter13Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter14Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter15Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter16Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter17Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter18Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter19Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter20Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter21Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter22Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter23Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter24Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter25Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter26Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter27Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter28Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter29Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter30Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter31Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter32Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter33Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter34Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter35Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter36Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter37Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter38Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter39Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter40Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Parameter9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SPField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CD {
            get {
                return this.CDField;
            }
            set {
                if ((object.ReferenceEquals(this.CDField, value) != true)) {
                    this.CDField = value;
                    this.RaisePropertyChanged("CD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter1 {
            get {
                return this.Parameter1Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter1Field, value) != true)) {
                    this.Parameter1Field = value;
                    this.RaisePropertyChanged("Parameter1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter10 {
            get {
                return this.Parameter10Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter10Field, value) != true)) {
                    this.Parameter10Field = value;
                    this.RaisePropertyChanged("Parameter10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter11 {
            get {
                return this.Parameter11Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter11Field, value) != true)) {
                    this.Parameter11Field = value;
                    this.RaisePropertyChanged("Parameter11");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter12 {
            get {
                return this.Parameter12Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter12Field, value) != true)) {
                    this.Parameter12Field = value;
                    this.RaisePropertyChanged("Parameter12");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter13 {
            get {
                return this.Parameter13Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter13Field, value) != true)) {
                    this.Parameter13Field = value;
                    this.RaisePropertyChanged("Parameter13");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter14 {
            get {
                return this.Parameter14Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter14Field, value) != true)) {
                    this.Parameter14Field = value;
                    this.RaisePropertyChanged("Parameter14");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter15 {
            get {
                return this.Parameter15Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter15Field, value) != true)) {
                    this.Parameter15Field = value;
                    this.RaisePropertyChanged("Parameter15");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter16 {
            get {
                return this.Parameter16Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter16Field, value) != true)) {
                    this.Parameter16Field = value;
                    this.RaisePropertyChanged("Parameter16");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter17 {
            get {
                return this.Parameter17Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter17Field, value) != true)) {
                    this.Parameter17Field = value;
                    this.RaisePropertyChanged("Parameter17");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter18 {
            get {
                return this.Parameter18Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter18Field, value) != true)) {
                    this.Parameter18Field = value;
                    this.RaisePropertyChanged("Parameter18");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter19 {
            get {
                return this.Parameter19Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter19Field, value) != true)) {
                    this.Parameter19Field = value;
                    this.RaisePropertyChanged("Parameter19");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter2 {
            get {
                return this.Parameter2Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter2Field, value) != true)) {
                    this.Parameter2Field = value;
                    this.RaisePropertyChanged("Parameter2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter20 {
            get {
                return this.Parameter20Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter20Field, value) != true)) {
                    this.Parameter20Field = value;
                    this.RaisePropertyChanged("Parameter20");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter21 {
            get {
                return this.Parameter21Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter21Field, value) != true)) {
                    this.Parameter21Field = value;
                    this.RaisePropertyChanged("Parameter21");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter22 {
            get {
                return this.Parameter22Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter22Field, value) != true)) {
                    this.Parameter22Field = value;
                    this.RaisePropertyChanged("Parameter22");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter23 {
            get {
                return this.Parameter23Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter23Field, value) != true)) {
                    this.Parameter23Field = value;
                    this.RaisePropertyChanged("Parameter23");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter24 {
            get {
                return this.Parameter24Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter24Field, value) != true)) {
                    this.Parameter24Field = value;
                    this.RaisePropertyChanged("Parameter24");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter25 {
            get {
                return this.Parameter25Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter25Field, value) != true)) {
                    this.Parameter25Field = value;
                    this.RaisePropertyChanged("Parameter25");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter26 {
            get {
                return this.Parameter26Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter26Field, value) != true)) {
                    this.Parameter26Field = value;
                    this.RaisePropertyChanged("Parameter26");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter27 {
            get {
                return this.Parameter27Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter27Field, value) != true)) {
                    this.Parameter27Field = value;
                    this.RaisePropertyChanged("Parameter27");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter28 {
            get {
                return this.Parameter28Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter28Field, value) != true)) {
                    this.Parameter28Field = value;
                    this.RaisePropertyChanged("Parameter28");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter29 {
            get {
                return this.Parameter29Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter29Field, value) != true)) {
                    this.Parameter29Field = value;
                    this.RaisePropertyChanged("Parameter29");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter3 {
            get {
                return this.Parameter3Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter3Field, value) != true)) {
                    this.Parameter3Field = value;
                    this.RaisePropertyChanged("Parameter3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter30 {
            get {
                return this.Parameter30Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter30Field, value) != true)) {
                    this.Parameter30Field = value;
                    this.RaisePropertyChanged("Parameter30");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter31 {
            get {
                return this.Parameter31Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter31Field, value) != true)) {
                    this.Parameter31Field = value;
                    this.RaisePropertyChanged("Parameter31");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter32 {
            get {
                return this.Parameter32Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter32Field, value) != true)) {
                    this.Parameter32Field = value;
                    this.RaisePropertyChanged("Parameter32");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter33 {
            get {
                return this.Parameter33Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter33Field, value) != true)) {
                    this.Parameter33Field = value;
                    this.RaisePropertyChanged("Parameter33");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter34 {
            get {
                return this.Parameter34Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter34Field, value) != true)) {
                    this.Parameter34Field = value;
                    this.RaisePropertyChanged("Parameter34");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter35 {
            get {
                return this.Parameter35Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter35Field, value) != true)) {
                    this.Parameter35Field = value;
                    this.RaisePropertyChanged("Parameter35");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter36 {
            get {
                return this.Parameter36Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter36Field, value) != true)) {
                    this.Parameter36Field = value;
                    this.RaisePropertyChanged("Parameter36");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter37 {
            get {
                return this.Parameter37Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter37Field, value) != true)) {
                    this.Parameter37Field = value;
                    this.RaisePropertyChanged("Parameter37");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter38 {
            get {
                return this.Parameter38Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter38Field, value) != true)) {
                    this.Parameter38Field = value;
                    this.RaisePropertyChanged("Parameter38");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter39 {
            get {
                return this.Parameter39Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter39Field, value) != true)) {
                    this.Parameter39Field = value;
                    this.RaisePropertyChanged("Parameter39");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter4 {
            get {
                return this.Parameter4Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter4Field, value) != true)) {
                    this.Parameter4Field = value;
                    this.RaisePropertyChanged("Parameter4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter40 {
            get {
                return this.Parameter40Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter40Field, value) != true)) {
                    this.Parameter40Field = value;
                    this.RaisePropertyChanged("Parameter40");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter5 {
            get {
                return this.Parameter5Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter5Field, value) != true)) {
                    this.Parameter5Field = value;
                    this.RaisePropertyChanged("Parameter5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter6 {
            get {
                return this.Parameter6Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter6Field, value) != true)) {
                    this.Parameter6Field = value;
                    this.RaisePropertyChanged("Parameter6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter7 {
            get {
                return this.Parameter7Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter7Field, value) != true)) {
                    this.Parameter7Field = value;
                    this.RaisePropertyChanged("Parameter7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter8 {
            get {
                return this.Parameter8Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter8Field, value) != true)) {
                    this.Parameter8Field = value;
                    this.RaisePropertyChanged("Parameter8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameter9 {
            get {
                return this.Parameter9Field;
            }
            set {
                if ((object.ReferenceEquals(this.Parameter9Field, value) != true)) {
                    this.Parameter9Field = value;
                    this.RaisePropertyChanged("Parameter9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SP {
            get {
                return this.SPField;
            }
            set {
                if ((object.ReferenceEquals(this.SPField, value) != true)) {
                    this.SPField = value;
                    this.RaisePropertyChanged("SP");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SendData", Namespace="http://schemas.datacontract.org/2004/07/VendorDataAccess")]
    public partial class SendData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ResultsField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Results {
            get {
                return this.ResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.ResultsField, value) != true)) {
                    this.ResultsField = value;
                    this.RaisePropertyChanged("Results");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DataAccessClient : System.ServiceModel.ClientBase<IDataAccess>, IDataAccess {
        
        public DataAccessClient() {
        }
        
        public DataAccessClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataAccessClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataAccessClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataAccessClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SendData GetData(RequestData req) {
            return base.Channel.GetData(req);
        }
    }
}
