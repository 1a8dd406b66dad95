using System;
using System.ComponentModel;
using System.Linq;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Ticketing Type.
    /// </summary>
    public enum TicketingType
    {

        /// <summary>
        /// T- Passenger Already Ticketed
        /// </summary>
        [Description("T - Passenger Already Ticketed")]
        T,

        /// <summary>
        /// TAU - Arrange ticketing date
        /// </summary>        
        [Description("TAU - Arrange ticketing date")]
        TAU,
        /// <summary>
        /// TAW - Arrange follow-up date
        /// </summary>
        [Description("TAW - Arrange follow-up date")]
        TAW,

        /// <summary>
        /// TL - Time limit
        /// </summary>
        [Description("TL - Time limit")]
        TL,

        /// <summary>
        /// Other / Manual
        /// </summary>
        [Description("Other / Manual")]
        OtherManual,


        /// <summary>
        /// None
        /// </summary>
        [Description("None")]
        None,


        /// <summary>
        /// TAX - Tax ticketing. Non air PNR 
        /// </summary>
        [Description("TAX - Tax ticketing. Non air PNR")]
        TAX,

        /// <summary>
        /// TRL - Burst interface, vertical ladder
        /// </summary>
        /// <remarks>Code TRL.</remarks>
        [Description("TRL - Burst interface, vertical ladder")]
        TRL,

        /// <summary>
        /// TRH - Burst interface, horizontal ladder
        /// </summary>
        [Description("TRH - Burst interface, horizontal ladder")]
        TRH,

        /// <summary>
        /// TAS - Non burst, will call        
        /// </summary>
        [Description("TAS - Non burst, will call")]
        TAS
    }

    /// <summary>
    /// Ticket issuance.
    /// </summary>
    public enum TicketIssuance
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown,

        /// <summary>
        /// Manual
        /// </summary>
        Manual,

        /// <summary>
        /// Automatic
        /// </summary>
        Automatic,

        /// <summary>
        /// Ticketing at airport
        /// </summary>
        TicketingAtAirport,

        /// <summary>
        /// Ticket already issued
        /// </summary>
        TicketAlreadyIssued,

        /// <summary>
        /// Tax ticketing. Non air PNR
        /// </summary>
        TaxTicketingNonAirPnr,

        /// <summary>
        /// Burst interface, vertical ladder
        /// </summary>
        BurstInterfaceVerticalLadder,

        /// <summary>
        /// Burst interface, horizontal ladder
        /// </summary>
        BurstInterfaceHorizontalLadder,

        /// <summary>
        /// Non burst
        /// </summary>
        NonBurst,
        /// <summary>
        /// Electronic ticket.
        /// </summary>
        Electronic,

        /// <summary>
        /// Authority to issue.
        /// </summary>
        AuthorityToIssue,

        /// <summary>
        /// Ticketing time limit.
        /// </summary>
        TimeLimit,

        /// <summary>
        /// Ticket at a location.
        /// </summary>
        TicketAtLocation,

        /// <summary>
        /// Ticket, with update warnings and errors.
        /// </summary>
        TicketAndUpdateWarningsAndErrors,

        /// <summary>
        /// Ticket, with retrieve warnings and errors.
        /// </summary>
        TicketAndRetrieveWarningsAndErrors,

        /// <summary>
        /// Manual, not ticketing.
        /// </summary>
        ManualNotTicketing,

        /// <summary>
        /// No ticket issuance given.
        /// </summary>
        None,

        /// <summary>
        /// The ticket is to be finalized.
        /// </summary>
        FinalizeTicket
    }

    /// <summary>
    /// Ticket time status.
    /// </summary>
    public enum TicketTimeStatus
    {
        /// <summary>
        /// Arrange ticketing date
        /// </summary>
        ArrangeTicketingDate,

        /// <summary>
        /// Arrange follow-up date
        /// </summary>
        ArrangeFollowUpDate,

        /// <summary>
        /// Time limit
        /// </summary>
        TimeLimit,

        /// <summary>
        /// Passenger already ticketed
        /// </summary>
        PassengerAlreadyTicketed,

        /// <summary>
        /// Other / Manual
        /// </summary>
        OtherManual,

        /// <summary>
        /// None
        /// </summary>
        None
    }

    /// <summary>
    /// Type of typeOfPayment
    /// </summary>
    public enum TypeOfPayment
    {

        /// <summary>
        ///  Unknown
        /// </summary>
        Unknown,

        /// <summary>
        ///  Cash or money order
        /// </summary>
        Cash,

        /// <summary>
        ///  Cashiers cheque
        /// </summary>
        Cheque,

        /// <summary>
        ///   Non refundable ticket
        /// </summary>
        NonRef,

        /// <summary>
        ///  Miscellaneous form of payment
        /// </summary>
        Miscellaneous,

        /// <summary>
        ///   Invoice
        /// </summary>
        Invoice,

        /// <summary>
        /// Credit card
        /// </summary>
        CreditCard,

        /// <summary>
        /// Government request
        /// </summary>
        GovernmentRequest,

        /// <summary>
        /// Pseudo cash
        /// </summary>
        PseudoCash,

        /// <summary>
        /// Credit card from a non credit card carrier
        /// </summary>
        CreditNonCreditCard,

        /// <summary>
        /// Debit Card
        /// </summary>
        DebitCard,

        /// <summary>
        /// AK Bons / Bonuskaart
        /// </summary>
        AKBons,

        /// <summary>
        /// Pay later
        /// </summary>
        PayLate,

        /// <summary>
        /// Exchange
        /// </summary>
        Exchange,

        /// <summary>
        /// Money order
        /// </summary>
        MoneyOrder,

        /// <summary>
        /// Travelers Cheque
        /// </summary>
        TravelersCheck,

        /// <summary>
        /// Special government request
        /// </summary>
        SpecialGovernment,

        /// <summary>
        /// Multiple Accounts Receivable
        /// </summary>
        MultipleReceivable,

        /// <summary>
        /// United Certificate
        /// </summary>
        UnitedCertificate,

        /// <summary>
        /// Free Form method of payment
        /// </summary>
        Freeform,

        /// <summary>
        /// eNettVan - Used for doc type chg
        /// </summary>
        eNettVan,

        /// <summary>
        /// Deferred payment
        /// </summary>
        Deferred,

        /// <summary>
        /// Miscellaneous credit
        /// </summary>
        MiscellaneousCredit,

        /// <summary>
        /// GTR
        /// </summary>
        GTR,

        /// <summary>
        /// SGR
        /// </summary>
        SGR,

        /// <summary>
        /// Accounts receivable
        /// Used to indicate Disney Dollars on ISIC or Aeroflot Certificate 
        /// </summary>
        AccountsReceivable,

        /// <summary>
        /// IATA Agent with coupon
        /// </summary>
        Agent,

        /// <summary>
        /// IATA Agent no coupon
        /// </summary>
        AgentNonRefundable,

        /// <summary>
        /// IATA Agent with voucher
        /// </summary>
        AgentVoucher,

        /// <summary>
        /// United Nations Certificate
        /// </summary>
        UnitedNations,

        /// <summary>
        /// Required for PNR form of payment. RPFP indicator
        /// </summary>
        PNRFormOfPayment,

        /// <summary>
        /// Government request Malaysia
        /// </summary>
        GovernmentRequestMalaysia,

        /// <summary>
        /// Bulletin Settlement and Plan - BSP
        /// </summary>
        BSP,
        /// <summary>
        /// Miles (loyalty points).
        /// </summary>
        Million,

        /// <summary>
        /// Tours.
        /// </summary>
        Tours,

        /// <summary>
        /// Tour code.
        /// </summary>
        Tourcode,

        /// <summary>
        /// ACH (automated clearing house).
        /// </summary>
        Ach,

        /// <summary>
        /// Electronic miscellaneous document (EMD).
        /// </summary>
        ElectronicMiscellaneousDocument,

        /// <summary>
        /// Account code.
        /// </summary>
        AccountCode,

        /// <summary>
        /// Free text form of payment.
        /// </summary>
        FreeTextFormOfPayment,

        /// <summary>
        /// Paid with a ticket (EMD generator, 099).
        /// </summary>
        Ticket,

        /// <summary>
        /// Miscellaneous document (EMD generator, 099).
        /// </summary>
        MiscellaneousDocument,

        /// <summary>
        /// Credit card on file (EMD generator, 099).
        /// </summary>
        CreditOnFile,

        /// <summary>
        /// Electronically authorized payment (filed fare display, 016).
        /// </summary>
        ElectronicallyAuthorized,

        /// <summary>
        /// Paid online (filed fare display, 016).
        /// </summary>
        Online,

        /// <summary>
        /// Billed to the traveller's personal account (filed fare display, 016).
        /// </summary>
        BilledToPersonalAccount,

        /// <summary>
        /// Billed directly to the customer (filed fare display, 016).
        /// </summary>
        DirectBill,

        /// <summary>
        /// Billed directly to a third party (filed fare display, 016).
        /// </summary>
        ThirdPartyDirectBilled,

        /// <summary>
        /// Invoiced to a third party (filed fare display, 016).
        /// </summary>
        ThirdPartyInvoice,

        /// <summary>
        /// Extra tickets (the GallaDor PNR builder writes it as cash).
        /// </summary>
        ExtraTickets,

        /// <summary>
        /// Security (form of payment X).
        /// </summary>
        Security,

        /// <summary>
        /// A credit card as guarantee.
        /// </summary>
        GuaranteeCreditCard,

        /// <summary>
        /// A specific credit card.
        /// </summary>
        SpecificCreditCard,

        /// <summary>
        /// A check with authorization.
        /// </summary>
        CheckAuthorization,

        /// <summary>
        /// A granted travel request.
        /// </summary>
        GrantedTravelRequest,

        /// <summary>
        /// An invoice payment.
        /// </summary>
        InvoicePayment,

        /// <summary>
        /// A merchandise or service order.
        /// </summary>
        MerchandiseService,
        NonRefundableDepositCash
    }


    /// <summary>
    /// Specifies options for the guarantee a reservation.
    /// </summary>
    public enum RateGuarantee
    {
        /// <summary>
        /// Indicates a credit card guarantee to accept a confirmed reservation 
        /// with a rate to hold the reservation past a designated hold time
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_CREDIT_CARD")]
        CreditCard = 0,

        /// <summary>
        ///  Indicates that a travel agent has obtained client approval to pay for the reservation authorizing full payment.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_TRAVEL_SCREEN")]
        TravelScreen = 1,

        /// <summary>
        /// Indicates an eight-digit AAA IATA number of a travel agent.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_IATA_AAA")]
        IATAInAAA = 2,

        /// <summary>
        /// Indicates a seven-digit IATA number of travel agent
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_IATA_NUMBER")]
        IATANumber = 3,

        /// <summary>
        /// Generic value for Deposit Taken
        /// <see cref="PaymentTypeOption.Deposit"/>
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_DEPOSIT_TAKEN")]
        DepositTaken = 4,

        /// <summary>
        /// Indicates that full payment has been received at time of booking to guarantee the reservation.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_DEPOSIT_AGENCY")]
        DepositAgency = 5,

        /// <summary>
        /// Indicates that a deposit has been received at time of booking to guarantee a reservation.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_DEPOSIT_TEXT")]
        DepositText = 6,

        /// <summary>
        /// MOD Conferma
        /// </summary>
        [DescriptionAttribute("ConfermaModifyComboItem")]
        ConfermaModify = 7,

        /// <summary>
        /// VAN Conferma
        /// virtual account number (VAN)
        /// to guarantee the reservation.
        /// </summary>
        [DescriptionAttribute("ConfermaVanComboItem")]
        ConfermaVan = 8,

        /// <summary>
        /// CC Conferma
        /// The guest assumes responsibility to make sure the credit card information is accurate and the account has sufficient credit for the hold to be fully charged if the reservation is not cancelled to the hotelsuggestion.
        /// </summary>
        [DescriptionAttribute("ConfermaCCComboItem")]
        ConfermaCc = 9,

        /// <summary>
        /// Indicates that a vendor is asking travel agent to relay special instructions to the client.
        /// Ccustomer required to find out about the instructions.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_OTHER")]
        Other = 10
    }


    /// <summary>
    /// Specifies the types of payment.
    /// </summary>
    public enum PaymentTypeOption
    {
        /// <summary>
        /// Indicates that the supplier holds the room until a specified time, and if the customer has not arrived by then, he is charged for the day's 
        /// rate for that room or he may be held for the length of the reservation based on the particular agreement with the supplier
        /// </summary>
        [DescriptionAttribute("GUARANTEE_LABEL")]

        Guarantee,

        /// <summary>
        /// Indicates that the customer has guaranteed his reservation with a credit card
        /// </summary>
        [DescriptionAttribute("DEPOSIT_LABEL")]

        Deposit,

        /// <summary>
        /// Indicates that the supplier requires advance payment in order to hold the room past a designated hold time
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_ADVANCE_PAYMENT")]

        AdvancePayment,

        /// <summary>
        /// No payment was made with this booking.
        /// </summary>
        [DescriptionAttribute("RATE_GUARANTEE_NONE")]

        None
    }

    /// <summary>
    /// Specifies the percentage applicability type
    /// </summary>
    public enum PercentAppliesType
    {
        /// <summary>
        ///  Unknown.
        /// </summary>
        Unknown,
		
        /// <summary>
        /// Percentage applies to number of nights
        /// </summary>
        Nights,
		
        /// <summary>
        ///  Percentage applies to full stay.
        /// </summary>
        FullStay,
		
        /// <summary>
        /// Percentage applies to first and last nights. 
        /// The percentage of the first night.
        /// </summary>
        FirstLast
    }
}
