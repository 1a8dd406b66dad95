namespace Fenvato.TravelData.ContentBroker.LccShopService {
    using System.ServiceModel;
    using System.Xml.Linq;
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent;
    using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LccShopService.ILCCShopManager")]
    public interface ILCCShopManager {
        
        // CODEGEN: Generating message contract since the operation SearchNonHostContentRailFaresNoWrap is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrap", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrapRespons" +
            "e")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrapLccFaultException" +
            "Fault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        SearchNonHostContentRailFaresNoWrapResponse SearchNonHostContentRailFaresNoWrap(SearchNonHostContentRailFaresNoWrapRequest request);
        
        // CODEGEN: Generating message contract since the operation SearchOffers is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchOffers", ReplyAction="http://tempuri.org/ILCCShopManager/SearchOffersResponse")]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(LccFaultException))]
        [ServiceKnownType(typeof(Offers_ID))]
        [ServiceKnownType(typeof(Identifier))]
        [ServiceKnownType(typeof(Currency))]
        [ServiceKnownType(typeof(ExtensionPoint))]
        [ServiceKnownType(typeof(ReferenceList[]))]
        [ServiceKnownType(typeof(ReferenceList))]
        [ServiceKnownType(typeof(Offer_ID[]))]
        [ServiceKnownType(typeof(Offer_ID))]
        [ServiceKnownType(typeof(ProviderLocator))]
        [ServiceKnownType(typeof(TextFormatted[]))]
        [ServiceKnownType(typeof(TextFormatted))]
        [ServiceKnownType(typeof(TextFormat_Enum))]
        [ServiceKnownType(typeof(NextSteps))]
        [ServiceKnownType(typeof(NextStep[]))]
        [ServiceKnownType(typeof(NextStep))]
        [ServiceKnownType(typeof(NextStepMethods))]
        [ServiceKnownType(typeof(ResultStatus_Enum))]
        [ServiceKnownType(typeof(ArrayOfXmlElement))]
        [ServiceKnownType(typeof(eNonHostContentType))]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchOffersLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        OffersResponse SearchOffers(SearchNonHostContentRailFaresNoWrapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFares", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresLccFaultExceptionFault" +
            "", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement SearchNonHostContentRailFares(string token, XElement request, XElement additionalModifiers, string flexibilityCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresString", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresStringRespon" +
            "se")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresStringLccFaultException" +
            "Fault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        string SearchNonHostContentRailFaresString(string token, XElement request, XElement additionalModifiers, string flexibilityCriteria);
        
        // CODEGEN: Generating message contract since the operation SearchNonHostContentRailPriceNoWrap is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailPriceNoWrap", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailPriceNoWrapResponse" +
            "")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailPriceNoWrapLccFaultExce" +
            "ptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        SearchNonHostContentRailPriceNoWrapResponse SearchNonHostContentRailPriceNoWrap(SearchNonHostContentRailPriceNoWrapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetAirlinesInformation", ReplyAction="http://tempuri.org/ILCCShopManager/GetAirlinesInformationResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetAirlinesInformationLccFaultExceptionFault" +
            "", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement GetAirlinesInformation(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetNonHostContentInformation", ReplyAction="http://tempuri.org/ILCCShopManager/GetNonHostContentInformationResponse")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetNonHostContentInformationLccFaultException" +
            "Fault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        XElement GetNonHostContentInformation(string token, eNonHostContentType contentType);
        
        // CODEGEN: Generating message contract since the operation GetNonHostContentRailEnumerators is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumerators", ReplyAction="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumeratorsRespon" +
            "se")]
        [FaultContract(typeof(LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumeratorsLccFaultExcepti" +
            "onFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        GetNonHostContentRailEnumeratorsResponse GetNonHostContentRailEnumerators(GetNonHostContentRailEnumeratorsRequest request);
    }
}
