/*
 * Plain data holders for the IPC layer. Two classes record fields decoded from session and
 * presentation headers, including how many header bytes were consumed. IpcDataResponse gathers one
 * decoded message, which IpcDataReceivedEventArgs passes to event handlers through a getter only.
 */
using System;
using Fenvato.HostAccess.Communications.Plugin.Interface;
using Fenvato.HostAccess.IpcHandler;
using System.Windows;

namespace Fenvato.HostAccess.IpcHandler
{
    internal class PresentationHeaderInfo
    {
        internal DataFormatIndicator FormatIndicator;
        internal IpcFunctionIndicator FunctionIndicator;
        internal byte[] StopwatchValues;
        internal int BlockNumber;
        internal bool BlockNumberingEnabled;
        internal int ActualHeaderLength; //Used to increment byte array indexes to get data
    }	    
	
    internal class SessionHeaderInfo
    {
        internal int TotalMessageLength;
        internal byte Flags;
        internal byte LdvToUse;
        internal LcnTarget Destination;
        internal LcnTarget Origin;
        internal int ActualHeaderLength; //Used to increment byte array indexes to get data
    }

    /// <summary>
    /// The response is fixed when the object is constructed; handlers can read it but cannot
    /// replace it.
    /// </summary>
    internal class IpcDataReceivedEventArgs : EventArgs
    {
        private readonly IpcDataResponse dataresponse;
        internal IpcDataReceivedEventArgs(IpcDataResponse DataResponse) : base()
        {
            dataresponse = DataResponse;
        }
        public IpcDataResponse DataResponse
        {
            get
            { return dataresponse; }
        }
    }
    /// <summary>
    /// The setters do no validation, and array and string members stay null until assigned, so
    /// readers must allow for that.
    /// </summary>
    internal class IpcDataResponse
    {
        internal byte newLdv{get;set;}
        internal LcnTarget destination{get;set;}
        internal LcnTarget origin{get;set;}
        internal DataFormatIndicator formatInd{get;set;}
        internal IpcFunctionIndicator function{get;set;}
        internal byte [] stopWatchValues{get;set;}
        internal byte cmd{get;set;}
        internal byte la{get;set;}
        internal string destinationWindow{get;set;}
        internal byte [] responseData{get;set;}
        internal bool refreshConfig{get;set;}
        internal bool blockNumberingEnabled{get;set;}
        internal int blockNumber{get;set;}
    }
}
