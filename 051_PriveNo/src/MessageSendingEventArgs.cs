using System;

namespace PriveNo {
/*
<summary>This class holds the data passed in the MessageSending event.</summary>
<remarks><para>This class stores information during a MessageSending event. When this event is raised, 
the data about to be sent across the transport is contained in an instance of this class. This class does not contain a method
to change the data to be sent because because you would not be able to change the size of the data being sent.</remarks> 
*/	
public class MessageSendingEventArgs : EventArgs { 
	private TerminalConnection terminalObjRef;
	private ClientInterface clientInterface;
	private byte[] data;
	private int headerLen;
	private int trailerLen;
	/// <summary>Link to the calling TerminalConnection object.</summary>
	/// <value>This TerminalConnection object TerminalObjRef.</value>
	public TerminalConnection TerminalObjRef {get{return terminalObjRef;}}
	/// <summary>The length of the header.</summary>
	public int HeaderLength {get {return headerLen;}}
	/// <summary>The length of the trailer.</summary>
	public int TrailerLength {get {return trailerLen;}}
	/// <summary>Link to the calling ClientInterface object.</summary>
	/// <value>This ClientInterface object ClientInterface.</value>
	public ClientInterface ClientInterface {get{return clientInterface;}}
	/// <summary>
	/// The array is stored as passed rather than copied, so a handler that writes into it changes
	/// the same bytes the sender holds.
	/// </summary>
	internal MessageSendingEventArgs(ClientInterface clientInterfaceArg, TerminalConnection terminalArg, byte[] dataArg,int headerLength,int trailerLength) {
		clientInterface = clientInterfaceArg;
		terminalObjRef = terminalArg;
		// HeaderLength and TrailerLength are not checked against the array length; for example,
		// with 100 bytes, a 4-byte header and a 2-byte trailer, the payload is bytes 4 through 97.
		data = dataArg;
		headerLen = headerLength;
		trailerLen = trailerLength;
		}
		/// <summary> Gets the data to be sent.</summary>
		/// <returns>The data to be sent.</returns>
		/*
		<remarks>The data is the complete byte array. This byte array includes
		any header and footer data.</remarks> 
		*/	
		public byte[] GetData() { return data;}
	}
}
