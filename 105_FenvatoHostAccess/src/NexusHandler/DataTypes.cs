namespace Fenvato.HostAccess.NexusHandler
{
    /// <summary>
    ///  This is a list of known data types used by the Nexus HostSingleVendor adapter
    /// protocol, whether requests or responses
    /// </summary>
    internal enum OSIDataTypes : uint
    {
        Undefined = 0x0000,
        HostRequest = 0x0001,
        CICommand = 0x0002,
        GetStatus = 0x0003,
        AckPrinter = 0x0004,
        HostResponse = 0x1001,
        StatusGatewayMsg = 0x1002,
        StatusUnsolicited = 0x1004,
        StatusSendError = 0x1005,
        StatusHostDown = 0x1006,
        StatusHostUp = 0x1007,
        StatusSessionSnitch = 0x100E,

		// Defined by CM team...
        DIRStatusReady = 0x2001,
        DIRStatusReqComp  = 0x2002,
        DIRStatusNoPing = 0x2003,
        DIRStatusProcess= 0x2004,
        DIRStatusProgress = 0x2005,
        DIRStatusWait = 0x2006,
        DIRStatusSoftError = 0x2007,
        DIRStatusDefault = 0x2008,
        DIRErrorReserved = 0x201A,
        DIRErrorInvalid = 0x201B,
        DIRErrorExtended = 0x201C,
        DIRErrorRejected = 0x201D,
        DIRErrorDatabase = 0x201E,
        DIRErrorSTimeout = 0x201F,
        DIRErrorRTimeout = 0x2020,
        DIRErrorException = 0x2021
    }
    
	//These are the states for the NAW protocol protype settings
    internal enum States 
    {
        Refuse = 0,
        Accept = 1
    }

    /// <summary>
    /// These define protocol message types at the OSI layer...mostly used
    /// to support the connection level negotiation of protocol details
    /// </summary>
    internal enum OSIProtocolTypes : uint
    {
        // Undefined data type
        Undefined = 0x0000,

        /// <summary> 
        /// A ChallengeInvitation message is sent to a server at the end
        /// of a connection's establishment to challenge the server's
        /// identity and/or request the server initiate its authentication.
        /// </summary>
        Challenge = 0x010000,

        /// <summary>
        /// A ChallengeResponse message is sent in response to a
        /// ChallengeInvitation message.
        /// </summary>
        ChallengeResp = 0x020000,

        /// <summary>
        /// An Accept message is sent to signal the negotiation is complete
        /// and successful. After both the client and server send this
        /// command, the TCP connection becomes a DATA connection. DATA
        /// messages can being exchanged.
        /// </summary>
        Accept = 0x030000,

        /// <summary>
        /// A Refuse message is sent after a negotiation error occurs.
        /// </summary>
        Refuse = 0x040000,

        /// <summary>
        /// A Close message is an indication that the client intends to
        /// close the connection.
        /// </summary>
        Close = 0x050000,

        /// <summary>
        /// A Data message is a message communicating NetWorkAccess data
        /// between the client and server.
        /// </summary>
        Data = 0x060000,

        /// <summary>
        /// A Negotiation message carries the client's authentication record (application, pool
        /// and connect-as name) after the connection is established.
        /// </summary>
        Negotiation = 0x070000
    }
}
