using System;

namespace PriveNo {
/*
<summary>This class holds the data passed in the MessageSent event.</summary>
<remarks>This class stores information during a MessageSent event. When this event is 
raised, the data just sent across the transport is contained in an instance of this class. This class 
does not contain a method to change the data because you would not be able to change the data since it was already sent.
	</remarks>
	*/	
	public class MessageSentEventArgs : EventArgs {
		private TerminalConnection terminalObjRef;
		private DateTime timeSent;
		private ClientInterface clientInterface;
		/// <summary>
		/// The array is stored by reference; the same bytes were already written to the transport,
		/// so changing them affects only other readers of this array.
		/// </summary>
		private byte[] data;
		/// <summary>
		/// Header and trailer lengths are reported as given and are not checked against the data
		/// length; for example, with 50 bytes, a 3-byte header and a 1-byte trailer, the payload is
		/// 46 bytes at offset 3.
		/// </summary>
		private int headerLen;
		private int trailerLen;

		/// <summary>Link to the calling TerminalConnection object.</summary>
		/// <value>This TerminalConnection object TerminalObjRef.</value>
		public TerminalConnection TerminalObjRef {get{return terminalObjRef;}}
		/// <summary>The length of the header.</summary>
		public int HeaderLength {get {return headerLen;}}
		/// <summary>The length of the trailer.</summary>
		public int TrailerLength {get {return trailerLen;}}
		/// <summary>The time of the message that was sent.</summary>
		public DateTime TimeSent {get {return timeSent;}}
		/// <summary>Link to the calling ClientInterface object.</summary>
		/// <value>This ClientInterface object ClientInterface.</value>
		public ClientInterface ClientInterface {get{return clientInterface;}}
		/// <summary>
		/// timeSentArg is supplied by the sender rather than read here, so it reflects whatever
		/// moment the caller captured.
		/// </summary>
		internal MessageSentEventArgs(ClientInterface clientInterfaceArg, TerminalConnection terminalArg, byte[] dataArg,int headerLength,int trailerLength,DateTime timeSentArg) {
			clientInterface = clientInterfaceArg;
			terminalObjRef = terminalArg;
			timeSent = timeSentArg;
			data = dataArg;
			headerLen = headerLength;
			trailerLen = trailerLength;
		}
		/// <summary> Gets the data sent.</summary>
		/// <returns>The data sent.</returns>
		/*
			<remarks>The data is the complete byte array. This byte array includes
			any header and footer data.</remarks> 
		*/	
		public byte[] GetData() { return data;}
	}
}
