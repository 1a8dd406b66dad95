namespace Fenvato.AdvertisementClient.AdDataService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://adserver.ad.fenvato.com/", ConfigurationName="AdDataService.AdData")]
    public interface AdData {
        
        // CODEGEN: Generating message contract since member AdService does not have required async modifiers or contain only single return part
        [System.ServiceModel.OperationContractAttribute(Action="urn:AdTransact", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AdServiceResponse AdService(AdService request);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:AdTransact", ReplyAction="*")]
        System.IAsyncResult BeginAdService(AdService request, System.AsyncCallback callback, object asyncState);
        
        AdServiceResponse EndAdService(System.IAsyncResult result);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public enum typeDayOfWeekType {
        
        /// <remarks/>
        SUN,
        
        /// <remarks/>
        MON,
        
        /// <remarks/>
        TUE,
        
        /// <remarks/>
        WED,
        
        /// <remarks/>
        THU,
        
        /// <remarks/>
        FRI,
        
        /// <remarks/>
        SAT,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public enum typeRequestType {
        
        /// <remarks/>
        I,
        
        /// <remarks/>
        T,
        
        /// <remarks/>
        B,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        X,
        
        /// <remarks/>
        M,
        
        /// <remarks/>
        R,
        
        /// <remarks/>
        A,
        
        /// <remarks/>
        F,
        
        /// <remarks/>
        V,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public enum typeUserType {
        
        /// <remarks/>
        T,
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        V,
        
        /// <remarks/>
        F,
        
        /// <remarks/>
        M,
        
        /// <remarks/>
        A,
    }
}
