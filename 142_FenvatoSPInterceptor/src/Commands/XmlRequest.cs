using System;
using System.Windows.Documents;
using System.Xml;
using System.Xml.XPath;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.SPInterceptor.Commands
{
    /// <summary>
    /// An intercepted host entry answered by a structured (XML) request: the request creator
    /// builds the request from the entry, the response parser turns the host's answer into the
    /// paragraph shown.
    /// </summary>
    public class XmlRequest : SmartCommand
    {
        public XmlRequest(string id, string command, Func<string, XmlNode> requestCreator, Func<XmlNode, SmartParagraph> responseParser)
            : base(id, command)
        {
            this.RequestCreator = requestCreator;
            this.ResponseParser = responseParser;
        }

        public Func<string, XmlNode> RequestCreator { get; private set; }

        public Func<XmlNode, SmartParagraph> ResponseParser { get; private set; }

        protected override FlowDocument CreateScreen(string input, TEControl terminal)
        {
            XmlNode request = this.RequestCreator(input);
            IXPathNavigable answer = terminal.Connection.CommunicationFactory.SendNativeXmlRequest(request);
            var response = answer as XmlNode;
            if (response == null && answer != null)
            {
                var document = new XmlDocument();
                document.LoadXml(answer.CreateNavigator().OuterXml);
                response = document.DocumentElement;
            }

            var screen = new FlowDocument();
            screen.Blocks.Add(this.ResponseParser(response));
            return screen;
        }
    }
}
