using System;

namespace Fenvato.HostAccess.IpcHandler
{
    /// <summary>
    /// This Enum contains the possible functions to send back to Elsavan.
    /// </summary>
    internal enum IpcFunctionIndicator
    {
        NONE,
        PRINTER_NAK,
        PRINTER_BUSY,
        PRINTER_READY,
        LIGHT_ON,
        LIGHT_OFF,
        LIGHT_UNCHANGED,
        NON_RES
    }
    
    /// <summary>
    /// This enum contains the command types of the Elsavan Apollo structure.
    /// </summary>
    internal enum ElsavanCMD
    {
        INVALID_APOLLO,
        WRITE_AT_LINE_LA,
        CLEAR_AND_WRITE_AT_LINE_LA,
        PASSWORD_MODE,
        USM_MESSAGE,
        SD_MESSAGE
    }
    
    /// <summary>
    /// Indicates the contents of the IPARS frame.
    /// </summary>
    internal enum DataFormatIndicator
    {
        CONTROL_MESSAGE,
        ASCII_BASIC_IPARS,
        EBCDIC_BASIC_IPARS,
        EBCDIC_EXTENDED_IPARS,
        NOT_CURRENTLY_SUPPORTED,
        ELSAVAN_ADP_STRUCTURED_DATA
    }
    
    /// <summary>
    /// This enum contains the four LCN target types that may be specified in
    /// an IPARS request frame used to explicitly identify a logical connection to 
    /// the LHCC.
    /// </summary>
    internal enum LcnTargetType
    {
        HOST_COMPLEX,
        GTID_ADDRESS,
        INBAND_LCN_COMMS,
        IP_ADDRESS
    }
    
    /// <summary>
    /// This enum contains the types of traffic that can be sent over the socket.
    /// </summary>
    internal enum IpcTrafficType
    {
        REGISTRATION,
        TERMINAL,
        STRUCTURED_DATA
    }
}
