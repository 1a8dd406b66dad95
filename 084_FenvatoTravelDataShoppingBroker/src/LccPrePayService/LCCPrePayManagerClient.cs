using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.TravelData.ShoppingBroker.LccPrePayService
{
    /// <summary>
    /// 
    ///            Encapsulates the creation of requests and the parsing of responses associated with PrePay services
    /// </summary>
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class LCCPrePayManagerClient : ClientBase<ILCCPrePayManager>, ILCCPrePayManager
    {
        #region Constructors

        /// Default Ctor
        /// 
        /// <remarks />
        public LCCPrePayManagerClient()
            : base()
        {
        }

        /// Custom Ctor for providing endpoint name
        /// 
        /// <param name="endpointConfigurationName"></param>
        /// 
        /// <remarks />
        public LCCPrePayManagerClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        /// Custom Ctor for providing endpoint name and remote address
        /// 
        /// <param name="endpointConfigurationName"></param>
        /// <param name="remoteAddress"></param>
        /// 
        /// <remarks />
        public LCCPrePayManagerClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// Custom Ctor for providing endpoint name and remote uri
        /// 
        /// <param name="endpointConfigurationName"></param>
        /// <param name="remoteAddress"></param>
        /// 
        /// <remarks />
        public LCCPrePayManagerClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        /// Custom Ctor for providing binding and remote address
        /// 
        /// <param name="binding"></param>
        /// <param name="remoteAddress"></param>
        /// 
        /// <remarks />
        public LCCPrePayManagerClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #endregion Constructors
        #region Methods

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPrePayProvidersResponse ILCCPrePayManager.GetPrePayProviders(GetPrePayProvidersRequest request)
        {
            return Channel.GetPrePayProviders(request);
        }

        public string[] GetPrePayProviders()
        {
            var request = new GetPrePayProvidersRequest
            {
            };

            return ((ILCCPrePayManager)this).GetPrePayProviders(request).GetPrePayProvidersResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPrePayNumberResponse ILCCPrePayManager.GetPrePayNumber(GetPrePayNumberRequest request)
        {
            return Channel.GetPrePayNumber(request);
        }

        public XmlElement GetPrePayNumber(string travelerName, string loyaltyCard, string prePayCard, string providerName)
        {
            var request = new GetPrePayNumberRequest
            {
                travelerName = travelerName,
                loyaltyCard = loyaltyCard,
                prePayCard = prePayCard,
                providerName = providerName
            };

            return ((ILCCPrePayManager)this).GetPrePayNumber(request).GetPrePayNumberResult;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetPrePayNumberMultiPrePayCardsResponse ILCCPrePayManager.GetPrePayNumberMultiPrePayCards(GetPrePayNumberMultiPrePayCardsRequest request)
        {
            return Channel.GetPrePayNumberMultiPrePayCards(request);
        }

        public XmlElement GetPrePayNumberMultiPrePayCards(String[] prePayCards, String providerName)
        {
            var request = new GetPrePayNumberMultiPrePayCardsRequest
            {
                prePayCards = prePayCards,
                providerName = providerName,
            };

            return ((ILCCPrePayManager)this).GetPrePayNumberMultiPrePayCards(request).GetPrePayNumberMultiPrePayCardsResult;
        }

        #endregion Methods
    }
}
