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
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetPrePayNumberMultiPrePayCardsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class GetPrePayNumberMultiPrePayCardsResponse
    {
        #region Fields

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        [XmlElement(IsNullable = true)]
        public XmlElement GetPrePayNumberMultiPrePayCardsResult;

        #endregion Fields

        #region Constructors

        /// Default constructor
        public GetPrePayNumberMultiPrePayCardsResponse()
        {
        }

        /// Custom Ctor
        public GetPrePayNumberMultiPrePayCardsResponse(XmlElement GetPrePayNumberMultiPrePayCardsResult)
        {
            this.GetPrePayNumberMultiPrePayCardsResult = GetPrePayNumberMultiPrePayCardsResult;
        }

        #endregion Constructors
    }
}
