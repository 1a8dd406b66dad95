// Message contracts and completed-event arguments of the hotel service ports (service reference).
namespace Fenvato.Uapi.HotelService {

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelSearchAvailabilityReq HotelSearchAvailabilityReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public BaseHotelSearchRsp HotelSearchAvailabilityRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest1 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelMediaLinksReq HotelMediaLinksReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse1 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelMediaLinksRsp HotelMediaLinksRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest2 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public BaseHotelSearchReq HotelSearchAvailabilityAsynchReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse2 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelSearchAvailabilityAsynchRsp HotelSearchAvailabilityAsynchRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest3 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelDetailsReq HotelDetailsReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse3 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelDetailsRsp HotelDetailsRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest4 {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse4 {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest5 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelRulesReq HotelRulesReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse5 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelRulesRsp HotelRulesRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest6 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelUpsellDetailsReq HotelUpsellDetailsReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse6 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelUpsellDetailsRsp HotelUpsellDetailsRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest7 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelKeywordReq HotelKeywordReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse7 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public HotelKeywordRsp HotelKeywordRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest8 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public RetrieveHotelSearchAvailabilityReq RetrieveHotelSearchAvailabilityReq;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse8 {

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.fenvato.com/schema/hotel_v37_0", Order=0)]
        public RetrieveHotelSearchAvailabilityRsp RetrieveHotelSearchAvailabilityRsp;
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceRequest9 {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class serviceResponse9 {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public BaseHotelSearchRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((BaseHotelSearchRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs1 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs1(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelMediaLinksRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelMediaLinksRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs2 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs2(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelSearchAvailabilityAsynchRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelSearchAvailabilityAsynchRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs3 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs3(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelDetailsRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelDetailsRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs5 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs5(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelRulesRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelRulesRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs6 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs6(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelUpsellDetailsRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelUpsellDetailsRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs7 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs7(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public HotelKeywordRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((HotelKeywordRsp)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class serviceCompletedEventArgs8 : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        public serviceCompletedEventArgs8(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public RetrieveHotelSearchAvailabilityRsp Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((RetrieveHotelSearchAvailabilityRsp)(this.results[0]));
            }
        }
    }
}
