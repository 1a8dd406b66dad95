/*
 * Numbers the business services and in-room office facilities a hotel can offer, from 1 to 102
 * with no gaps, each tagged with ImageUrl and a readable Description. Every number is set
 * explicitly, so line order does not drive the values, but changing a number changes which member
 * an existing integer maps to. There is no member for 0, so default(BusinessServiceType) is an
 * unnamed value: Enum.IsDefined returns false for it and ToString yields "0".
 */
using System.ComponentModel;

namespace Fenvato.Core.Domain
{
    using Fenvato.Core.Attributes;

    public enum BusinessServiceType
    {
        /// <summary>
        /// Values start at 1, so an unset field or a failed Enum.TryParse, both of which give 0,
        /// never reads as Computer.
        /// </summary>
        [ImageUrl]
        [Description("Computer")]
        Computer = 1,
        [ImageUrl]
        [Description("Copier")]
        Copier = 2,
        [ImageUrl]
        [Description("Cordless phone")]
        CordlessPhone = 3,
        [ImageUrl]
        [Description("Data port")]
        DataPort = 4,
        [ImageUrl]
        [Description("Desk")]
        Desk = 5,
        [ImageUrl]
        [Description("Direct dial phone number")]
        DirectDialPhoneNumber = 6,
        [ImageUrl]
        [Description("Ergonomic chair")]
        ErgonomicChair = 7,
        [ImageUrl]
        [Description("Extended phone cord")]
        ExtendedPhoneCord = 8,
        [ImageUrl]
        [Description("Fax machine")]
        FaxMachine = 9,
        /// <summary>
        /// FreeTollFreeCalls, FreeCalls, FreeCcAccessCalls and FreeLocalCalls are separate values;
        /// the enum holds no relation between them, so FreeCalls does not imply the narrower ones.
        /// </summary>
        [ImageUrl]
        [Description("Free toll free calls")]
        FreeTollFreeCalls = 10,
        [ImageUrl]
        [Description("Free calls")]
        FreeCalls = 11,
        [ImageUrl]
        [Description("Free CC access calls")]
        FreeCcAccessCalls = 12,
        [ImageUrl]
        [Description("Free local calls")]
        FreeLocalCalls = 13,
        /// <summary>
        /// Internet access has several values: 14, 17 (InternetAccess), 35
        /// (WirelessInternetConnection) and 69 (WirelessConnectivity) are distinct, so a check for
        /// internet has to list each value it accepts.
        /// </summary>
        [ImageUrl]
        [Description("High speed internet connection")]
        HighSpeedInternetConnection = 14,
        [ImageUrl]
        [Description("Interactive Web TV")]
        InteractiveWebTv = 15,
        [ImageUrl]
        [Description("International direct dialing")]
        InternationalDirectDialing = 16,
        [ImageUrl]
        [Description("Internet access")]
        InternetAccess = 17,
        /// <summary>
        /// Laptop (18) and LaptopRental (44) are different values, as are Computer (1) and
        /// ComputerRental (41); only the Description text tells them apart for display.
        /// </summary>
        [ImageUrl]
        [Description("Laptop")]
        Laptop = 18,
        [ImageUrl]
        [Description("Large desk")]
        LargeDesk = 19,
        [ImageUrl]
        [Description("Large work area")]
        LargeWorkArea = 20,
        [ImageUrl]
        [Description("Modem")]
        Modem = 21,
        [ImageUrl]
        [Description("Modem jack")]
        ModemJack = 22,
        [ImageUrl]
        [Description("Multi-line phone")]
        MultilinePhone = 23,
        [ImageUrl]
        [Description("Newspaper")]
        Newspaper = 24,
        [ImageUrl]
        [Description("Notepads")]
        Notepads = 25,
        [ImageUrl]
        [Description("Office supplies")]
        OfficeSupplies = 26,
        [ImageUrl]
        [Description("Pens")]
        Pens = 27,
        [ImageUrl]
        [Description("Printer")]
        Printer = 28,
        [ImageUrl]
        [Description("Scanner")]
        Scanner = 29,
        [ImageUrl]
        [Description("Shoe polisher")]
        ShoePolisher = 30,
        [ImageUrl]
        [Description("Speaker phone")]
        SpeakerPhone = 31,
        [ImageUrl]
        [Description("Tape recorder")]
        TapeRecorder = 32,
        [ImageUrl]
        [Description("Telephone")]
        Telephone = 33,
        [ImageUrl]
        [Description("Voicemail")]
        Voicemail = 34,
        [ImageUrl]
        [Description("Wireless internet connection")]
        WirelessInternetConnection = 35,
        [ImageUrl]
        [Description("Wireless keyboard")]
        WirelessKeyboard = 36,
        [ImageUrl]
        [Description("Audio visual equipment")]
        AudioVisualEquipment = 37,
        [ImageUrl]
        [Description("Blackboard")]
        Blackboard = 38,
        /// <summary>
        /// BusinessCenter (39), FullBusinessCenter (71), OnSiteBusinessCenter (72) and
        /// OnSiteBusinessCenterIsStaffed (73) are four independent values; "is staffed" is a member
        /// of its own and does not modify 72.
        /// </summary>
        [ImageUrl]
        [Description("Business center")]
        BusinessCenter = 39,
        [ImageUrl]
        [Description("Cellular phone rental")]
        CellularPhoneRental = 40,
        [ImageUrl]
        [Description("Computer rental")]
        ComputerRental = 41,
        [ImageUrl]
        [Description("Executive desk")]
        ExecutiveDesk = 42,
        [ImageUrl]
        [Description("Flip charts")]
        FlipCharts = 43,
        [ImageUrl]
        [Description("Laptop rental")]
        LaptopRental = 44,
        /// <summary>
        /// This Description keeps its own casing, "LCD/Projector", while most others are in
        /// sentence case, and it is shown exactly as written wherever Description is displayed.
        /// </summary>
        [ImageUrl]
        [Description("LCD/Projector")]
        LcdProjector = 45,
        [ImageUrl]
        [Description("Meeting/board rooms")]
        MeetingBoardRooms = 46,
        [ImageUrl]
        [Description("News stand")]
        NewsStand = 47,
        [ImageUrl]
        [Description("Overhead projector")]
        OverheadProjector = 48,
        [ImageUrl]
        [Description("Secretarial services")]
        SecretarialServices = 49,
        [ImageUrl]
        [Description("Whiteboard")]
        Whiteboard = 50,
        /// <summary>
        /// Members 51 to 55 and 59 to 61 name fax terms such as fees and page limits; an enum value
        /// carries no amount or page count, only the name of the term.
        /// </summary>
        [ImageUrl]
        [Description("Fax machine can print from laptop")]
        FaxMachineCanPrintFromLaptop = 51,
        [ImageUrl]
        [Description("Incoming fax complimentary")]
        IncomingFaxComplimentary = 52,
        /// <summary>
        /// Its outgoing counterpart, FreeFaxTransmissionPageLimit, is numbered 93, away from the
        /// other fax members, so a range check over 51 to 61 misses it.
        /// </summary>
        [ImageUrl]
        [Description("Free fax receipt page limit")]
        FreeFaxReceiptPageLimit = 53,
        [ImageUrl]
        [Description("Fee per additional page of incoming fax")]
        FeePerAdditionalPageOfIncomingFax = 54,
        [ImageUrl]
        [Description("Fee charged for first page")]
        FeeChargedForFirstPage = 55,
        [ImageUrl]
        [Description("ISDN")]
        Isdn = 56,
        [ImageUrl]
        [Description("Network/internet printing available")]
        NetworkInternetPrintingAvailable = 57,
        [ImageUrl]
        [Description("Notary public")]
        NotaryPublic = 58,
        /// <summary>
        /// The outgoing fax terms 59, 60 and 61 mirror the incoming ones 54, 52 and 55, although
        /// the name of 55 does not say it is about incoming faxes.
        /// </summary>
        [ImageUrl]
        [Description("Fee per additional page of outgoing fax")]
        FeePerAdditionalPageOfOutgoingFax = 59,
        [ImageUrl]
        [Description("Outgoing fax complimentary")]
        OutgoingFaxComplimentary = 60,
        [ImageUrl]
        [Description("Fee charged for first page of outgoing fax")]
        FeeChargedForFirstPageofOutgoingFax = 61,
        [ImageUrl]
        [Description("Overnight delivery/pickup")]
        OvernightDeliveryPickup = 62,
        [ImageUrl]
        [Description("Pager rental")]
        PagerRental = 63,
        [ImageUrl]
        [Description("Post/parcel service")]
        PostParcelService = 64,
        [ImageUrl]
        [Description("Private offices and business services")]
        PrivateOfficesandBusinessServices = 65,
        /// <summary>
        /// Members 66 to 69 name connection kinds; EthernetConnectivity (67) and EthernetRj45Jack
        /// (92), and DataPort (4) and AnalogDataPort (75), are still separate values.
        /// </summary>
        [ImageUrl]
        [Description("Analog - dialup connectivity")]
        AnalogDialupConnectivity = 66,
        [ImageUrl]
        [Description("Ethernet connectivity")]
        EthernetConnectivity = 67,
        [ImageUrl]
        [Description("Kiosk connectivity")]
        KioskConnectivity = 68,
        [ImageUrl]
        [Description("Wireless connectivity")]
        WirelessConnectivity = 69,
        [ImageUrl]
        [Description("Mobile/cellular phone available")]
        MobileCellularPhoneAvailable = 70,
        [ImageUrl]
        [Description("Full business center")]
        FullBusinessCenter = 71,
        [ImageUrl]
        [Description("On-site business center")]
        OnSiteBusinessCenter = 72,
        [ImageUrl]
        [Description("On-site business center is staffed")]
        OnSiteBusinessCenterIsStaffed = 73,
        [ImageUrl]
        [Description("In-room internet appliance")]
        InRoomInternetAppliance = 74,
        [ImageUrl]
        [Description("Analog data port")]
        AnalogDataPort = 75,
        /// <summary>
        /// Members 76 to 82 name call kinds and 84 to 88 name their free counterparts, but not at a
        /// fixed offset: 82 pairs with 84, 79 with 85, 78 with 86 and 77 with 88.
        /// </summary>
        [ImageUrl]
        [Description("Calling card calls")]
        CallingCardCalls = 76,
        [ImageUrl]
        [Description("Carrier access")]
        CarrierAccess = 77,
        [ImageUrl]
        [Description("Interstate calls")]
        InterstateCalls = 78,
        [ImageUrl]
        [Description("Intrastate calls")]
        IntrastateCalls = 79,
        [ImageUrl]
        [Description("Local calls")]
        LocalCalls = 80,
        [ImageUrl]
        [Description("Long distance calls")]
        LongDistanceCalls = 81,
        [ImageUrl]
        [Description("Operator-assisted calls")]
        OperatorAssistedCalls = 82,
        [ImageUrl]
        [Description("VCR/DVD machine rental")]
        VcrDvdMachineRental = 83,
        [ImageUrl]
        [Description("Free operator assisted calls")]
        FreeOperatorAssistedCalls = 84,
        [ImageUrl]
        [Description("Free intrastate calls")]
        FreeIntrastateCalls = 85,
        [ImageUrl]
        [Description("Free interstate calls")]
        FreeInterstateCalls = 86,
        [ImageUrl]
        [Description("Free international calls")]
        FreeInternationalCalls = 87,
        [ImageUrl]
        [Description("Free carrier access calls")]
        FreeCarrierAccessCalls = 88,
        [ImageUrl]
        [Description("Business services")]
        BusinessServices = 89,
        /// <summary>
        /// TollFreeCalls (90) is a different value from FreeTollFreeCalls (10).
        /// </summary>
        [ImageUrl]
        [Description("Toll free calls")]
        TollFreeCalls = 90,
        [ImageUrl]
        [Description("Slide projector")]
        SlideProjector = 91,
        [ImageUrl]
        [Description("Ethernet RJ-45 jack")]
        EthernetRj45Jack = 92,
        [ImageUrl]
        [Description("Free fax transmission page limit")]
        FreeFaxTransmissionPageLimit = 93,
        [ImageUrl]
        [Description("Conference suite")]
        ConferenceSuite = 94,
        [ImageUrl]
        [Description("Convention centre")]
        ConventionCentre = 95,
        /// <summary>
        /// MeetingFacilities (96), MeetingBoardRooms (46), ConferenceSuite (94) and
        /// ConventionCentre (95) are close in meaning but are separate values.
        /// </summary>
        [ImageUrl]
        [Description("Meeting facilities")]
        MeetingFacilities = 96,
        [ImageUrl]
        [Description("E-mail service")]
        EmailService = 97,
        [ImageUrl]
        [Description("Other data connections")]
        OtherDataConnections = 98,
        /// <summary>
        /// Values 99 and 100 concern billing folios rather than equipment, yet they carry the same
        /// ImageUrl and Description tagging as every other member.
        /// </summary>
        [ImageUrl]
        [Description("Hotel folio breakdown available to credit card company")]
        HotelFolioBreakdownAvailableToCreditCardCompany = 99,
        [ImageUrl]
        [Description("Individual folios available via e-mail or web")]
        IndividualFoliosAvailableViaEmailOrWeb = 100,
        [ImageUrl]
        [Description("Local faxes")]
        LocalFaxes = 101,
        /// <summary>
        /// 102 is the highest value, and because 1 through 102 are all used, casting any integer in
        /// that range gives a named member; a cast from outside the range still succeeds but names
        /// nothing.
        /// </summary>
        [ImageUrl]
        [Description("Translation services")]
        TranslationServices = 102
    }
}
