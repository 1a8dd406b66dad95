///
/// SAMPLE SOAP response SR_0022
///
///                 <InformationMessage>
///   <AppicationNumber>4</AppicationNumber>  //not really tied to the type of information message.  simply shows which "application" the message came from.  In this case, the application was "RAIL-211"
///   <Language>0</Language> // Language identifier. 0 for English
///   <MessageNumber>601532</MessageNumber> // Could be used as a unique key, but not really.  More specifically, it's a unique key within an application number.
///   <MessageType>2</MessageType> // The message type only identifies the priority that the system placed on the message. In this case, a "2" corresponds to "IMPORTANT".
///   <Text>FORM OF PAYMENT CANNOT YET BE RECORDED.</Text> //Actual message
///   <UniqueKey>16170171</UniqueKey> // Unique key to identify Information message for this particular request
///  </InformationMessage>
namespace Fenvato.TravelData
{
	/// <summary>
	/// A plain holder for one host message. It has no equality override, so instances compare by
	/// reference.
	/// </summary>
	public class InformationMessage
	{


		/// <summary>
		/// application number for information message
		/// </summary>
		public int AppicationNumber { get; set; }

		/// <summary>
		/// Language identifier for information message (ex: 0 for English)
		/// </summary>
		public int Language { get; set; }

        /// <summary>
        /// <para>Message number; unique only within an application number.</para> 
        /// <para>To uniquely identify information messages please use the following combination of variables: { AppicationNumber, MessageNumber, MessageType, Text, UniqueKey } </para>        
        /// </summary>
		public int MessageNumber { get; set; }

		/// <summary>
		/// Message type (ex: 2 means IMPORTANT)
		/// </summary>
		public int MessageType { get; set; }

        /// <summary>
        /// Actual message being communicated in the information message (ex: "Pay all".)
        /// </summary>
		public string Text { get; set; }
		

		/// <summary>
		/// Unique key for an information message.
        /// Unique for a particular information message within a Gds request.
		/// </summary>
		public int UniqueKey { get; set; }

	}
}
