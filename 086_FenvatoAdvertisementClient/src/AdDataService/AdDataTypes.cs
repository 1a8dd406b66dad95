namespace Fenvato.AdvertisementClient.AdDataService {
    // The message and data types of the ad service contract (AdData) that AdData.cs and
    // AdDataClient.cs name: the AdService request and AdServiceResponse messages, the ad request
    // (AdServiceReq) and the ad response (AdServiceRsp).

    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AdService", WrapperNamespace="http://adserver.ad.fenvato.com/", IsWrapped=true)]
    public partial class AdService {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=0)]
        public string errorCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=1)]
        public string errorResponse;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=2)]
        public AdServiceReq AdServiceReq;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=3)]
        public AdServiceRsp AdServiceRsp;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=4)]
        public string trackingId;
    }

    /// <remarks/>
    [System.ServiceModel.MessageContractAttribute(WrapperName="AdServiceResponse", WrapperNamespace="http://adserver.ad.fenvato.com/", IsWrapped=true)]
    public partial class AdServiceResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=0)]
        public string errorCode;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=1)]
        public string errorResponse;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=2)]
        public AdServiceReq AdServiceReq;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=3)]
        public AdServiceRsp AdServiceRsp;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://adserver.ad.fenvato.com/", Order=4)]
        public string trackingId;
    }

    /// <summary>
    /// An ad request: the kind of request, the ad size and the booking context of the ads.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class AdServiceReq {

        public typeRequestType REQUESTTYPE { get; set; }

        public string ADSIZE { get; set; }

        public AdDataInfoType AdDataInfo { get; set; }
    }

    /// <summary>
    /// The booking context an ad is chosen for: point of sale, destination, dates and the
    /// requesting system. The *Specified flags say whether the date and day values are sent.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class AdDataInfoType {

        public string POSIATA { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DATE { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DATESpecified { get; set; }

        public string TIME { get; set; }

        public string TRANSTYPE { get; set; }

        public string BILLABLE { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime SYSDATE { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SYSDATESpecified { get; set; }

        public string SYSTIME { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PROMODATE { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PROMODATESpecified { get; set; }

        public typeDayOfWeekType PROMODAY { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PROMODAYSpecified { get; set; }

        public string PROMOMONTH { get; set; }

        public string NOINPARTY { get; set; }

        public string CLASSOFSERVICE { get; set; }

        public string PARAMSTYLE { get; set; }

        public string UNIQUEADS { get; set; }

        public string MULTIADS { get; set; }

        public string ORGSYSTEM { get; set; }

        public string PLATFORM { get; set; }

        public string POSCITY { get; set; }

        public string DESCITY { get; set; }

        public string POSCOUNTRY { get; set; }

        public string POSPCC { get; set; }

        public string SYSNAME { get; set; }

        public string VENDORTYPE { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DEPCIPICKDATE { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DEPCIPICKDATESpecified { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime RETCODROPDATE { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RETCODROPDATESpecified { get; set; }
    }

    /// <summary>
    /// The ads the service chose.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class AdServiceRsp {

        [System.Xml.Serialization.XmlElementAttribute("ImageData")]
        public ImageDataType[] ImageData { get; set; }
    }

    /// <summary>
    /// One ad: its id and name, its image or html content, where a click leads and its size.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class ImageDataType {

        public string ADID { get; set; }

        public string ADNAME { get; set; }

        public string Image { get; set; }

        public string HTML { get; set; }

        public AdResponseDataType AdResponseData { get; set; }

        public MetaDataType MetaData { get; set; }
    }

    /// <summary>
    /// Where a click on the ad leads, and the hotel it advertises.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class AdResponseDataType {

        public string CLICKURL { get; set; }

        public string CHAINCODE { get; set; }

        public string PROPERTYCODE { get; set; }
    }

    /// <summary>
    /// The size of the ad.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://adserver.ad.fenvato.com/AdService/")]
    public partial class MetaDataType {

        public string ADSIZE { get; set; }

        public string WIDTH { get; set; }

        public string LENGTH { get; set; }
    }

    /// <summary>
    /// Results of an AdServiceAsync call, in the order OnEndAdService gives them.
    /// </summary>
    public partial class AdServiceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public AdServiceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
