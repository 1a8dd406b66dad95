/*
 * Sends e-ticket retrieval requests. Each method sets CurrentRequest to an EticketRetrievalMods
 * payload inside the element named by the constructor's transaction version, then returns the
 * document from the inherited Execute.
 */
using System.Xml;

namespace Fenvato.GDTools
{
    internal class TicketXmlRequest : XmlRequest
    {

        private string transaction;

        public TicketXmlRequest(XmlIdentity id, string transactionVersion)
        {
            this.Identity = id;
            this.transaction = transactionVersion;
        }

        public XmlDocument GetTicketRecordsXml()
        {
            // An empty mods element asks for the ticket records list.
            this.CurrentRequest = "<" + transaction + "><EticketRetrievalMods /></" + transaction + ">";
            return this.Execute();
        }

        public XmlDocument GetTicketDataXml(string ticketNumber)
        {
            // The ticket number is placed into TktNum as given.
            this.CurrentRequest = "<" + transaction + 
                "><EticketRetrievalMods><TicketNumber><TktNum>" + ticketNumber + "</TktNum></TicketNumber></EticketRetrievalMods></" + transaction + ">";
            return this.Execute();
        }
    }
}
