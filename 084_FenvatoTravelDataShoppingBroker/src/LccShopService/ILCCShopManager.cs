namespace Fenvato.TravelData.ShoppingBroker.LccShopService {
    using System.Xml.Linq;
    using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="LccShopService.ILCCShopManager")]
    public interface ILCCShopManager {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentFares", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentFaresResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentFaresLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement SearchNonHostContentFares(string token, System.Xml.Linq.XElement request, Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType contentType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrap", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrapResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresNoWrapLccFaultExceptionFa" +
            "ult", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        Fenvato.TravelData.ShoppingBroker.LccShopService.SearchNonHostContentRailFaresNoWrapResponse SearchNonHostContentRailFaresNoWrap(Fenvato.TravelData.ShoppingBroker.LccShopService.SearchNonHostContentRailFaresNoWrapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchOffers", ReplyAction="http://tempuri.org/ILCCShopManager/SearchOffersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchOffersLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Offers_ID))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Identifier))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Currency))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ExtensionPoint))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ReferenceList[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ReferenceList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Offer_ID[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Offer_ID))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ProviderLocator))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.TextFormatted[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.TextFormatted))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.TextFormat_Enum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.NextSteps))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.NextStep[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.NextStep))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.NextStepMethods))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.ResultStatus_Enum))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.ArrayOfXmlElement))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        Fenvato.TravelData.ShoppingBroker.LccShopService.OffersResponse SearchOffers(Fenvato.TravelData.ShoppingBroker.LccShopService.SearchNonHostContentRailFaresNoWrapRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFares", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresLccFaultExceptionFa" +
            "ult", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement SearchNonHostContentRailFares(string token, System.Xml.Linq.XElement request, System.Xml.Linq.XElement additionalModifiers, string flexibilityCriteria);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresString", ReplyAction="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresStringResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchNonHostContentRailFaresStringLccFaultExceptionFa" +
            "ult", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        string SearchNonHostContentRailFaresString(string token, System.Xml.Linq.XElement request, System.Xml.Linq.XElement additionalModifiers, string flexibilityCriteria);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetAirlinesInformation", ReplyAction="http://tempuri.org/ILCCShopManager/GetAirlinesInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetAirlinesInformationLccFaultExceptionFaul" +
            "t", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement GetAirlinesInformation(string token);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetNonHostContentInformation", ReplyAction="http://tempuri.org/ILCCShopManager/GetNonHostContentInformationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetNonHostContentInformationLccFaultExceptionF" +
            "ault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement GetNonHostContentInformation(string token, Fenvato.Smartpoint.Enterprise.Utilities.Enums.NonHostContent.eNonHostContentType contentType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/SearchAirShop", ReplyAction="http://tempuri.org/ILCCShopManager/SearchAirShopResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/SearchAirShopLccFaultExceptionFault" +
            "", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        string SearchAirShop(System.Xml.Linq.XElement request, System.Xml.Linq.XElement additionalModifiers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/AirShop", ReplyAction="http://tempuri.org/ILCCShopManager/AirShopResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/AirShopLccFaultExceptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        System.Xml.Linq.XElement AirShop(System.Xml.Linq.XElement request, System.Xml.Linq.XElement additionalModifiers);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumerators", ReplyAction="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumeratorsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Fenvato.TravelData.ShoppingBroker.LccShopService.LccFaultException), Action="http://tempuri.org/ILCCShopManager/GetNonHostContentRailEnumeratorsLccFaultExc" +
            "eptionFault", Name="LccFaultException", Namespace="http://schemas.datacontract.org/2004/07/Fenvato.NHCIntegrator.Service")]
        Fenvato.TravelData.ShoppingBroker.LccShopService.GetNonHostContentRailEnumeratorsResponse GetNonHostContentRailEnumerators(Fenvato.TravelData.ShoppingBroker.LccShopService.GetNonHostContentRailEnumeratorsRequest request);
    }
}
