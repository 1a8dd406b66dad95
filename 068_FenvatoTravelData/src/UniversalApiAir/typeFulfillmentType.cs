#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeFulfillmentType {
        
        Kiosk,
        
        [System.Xml.Serialization.XmlEnumAttribute("Travel Agency")]
        TravelAgency,
        
        Courier,
        
        [System.Xml.Serialization.XmlEnumAttribute("Standard Mail")]
        StandardMail,
        
        Ticketless,
        
        [System.Xml.Serialization.XmlEnumAttribute("Ticket Office")]
        TicketOffice,
        
        [System.Xml.Serialization.XmlEnumAttribute("Express Mail")]
        ExpressMail,
        
        [System.Xml.Serialization.XmlEnumAttribute("Corporate Kiosk")]
        CorporateKiosk,
        
        [System.Xml.Serialization.XmlEnumAttribute("Train Station Service Desk")]
        TrainStationServiceDesk,
        
        [System.Xml.Serialization.XmlEnumAttribute("Direct Printing of Ticket")]
        DirectPrintingofTicket,
        
        [System.Xml.Serialization.XmlEnumAttribute("Printing of Ticket at Home")]
        PrintingofTicketatHome,
        
        [System.Xml.Serialization.XmlEnumAttribute("Digital Printing of Ticket at Home")]
        DigitalPrintingofTicketatHome,
        
        [System.Xml.Serialization.XmlEnumAttribute("Retrieve Ticket at Eurostar in London")]
        RetrieveTicketatEurostarinLondon,
    }
}

#pragma warning restore 1591
