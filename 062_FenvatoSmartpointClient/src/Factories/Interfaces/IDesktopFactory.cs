/*
 * Declares what the rest of the client needs from the desktop terminal SDK: the current booking
 * file, hotel and room availability with follow-up pages, hotel descriptions, agency, business and
 * personal client files, hotel segment booking, and raw terminal or native XML requests. Booking
 * files and availability responses are returned as the IBookingFile and IHotelResponse interfaces,
 * so callers do not depend on the SDK types for them.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.XPath;
using Fenvato.SmartpointClient.Models.Wrappers;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.SmartpointClient.Factories.Interfaces
{
	public interface IDesktopFactory
	{
		string PillowCharacter { get; }
		string ConnectionName { get; }

		bool IsTransactionInProgress { get; }

		/// <summary>
		/// Raised when the terminal connection changes; SmartpointDesktopFactory passes the new
		/// connection type's description, which is null when there is no new type.
		/// </summary>
		event Action<string> OnFactoryConnectionChanged;

		IBookingFile RetrieveCurrentBookingFile();

    BookingFileResponse BookHotelSegment(HotelRoom hotelRoom, HotelBookingParameters bookingParams);

    /// <summary>
    /// SmartpointDesktopFactory passes the segment position, isPassive and isApolloMode through to
    /// the SDK unchanged.
    /// </summary>
    BookingFileResponse BookHotelSegment(HotelRoom hotelRoom,
                                             HotelBookingParameters bookingParameters,
                                             int segmentPosition,
                                             bool isPassive = false,
                                             bool? isApolloMode = null);

    IHotelResponse GetHotelAvailability(HotelSearch hotelSearch);

		/// <summary>
		/// Takes a response from an earlier availability call; SmartpointDesktopFactory turns it
		/// back into the SDK type with ToHotelResponse before the call.
		/// </summary>
		IHotelResponse GetAdditionalHotelAvailability(HotelSearch hotelSearch, IHotelResponse hotelResponse);

		ReadOnlyCollection<Description> GetHotelDescription(string propertyIdentifier, DateTime checkInDate, string keyword);

		HotelProperty GetAdditionalHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty);

		HotelProperty GetHotelRoomAvailability(HotelSearch hotelSearch, HotelProperty hotelProperty);

		ReadOnlyCollection<Description> GetHotelDescription(HotelProperty hotelProperty, string keyword);

		IXPathNavigable SendNativeXmlRequest(IXPathNavigable request);

		ClientFileResponse RetrieveAgencyClientFile(string pcc);

		ClientFileResponse RetrieveBusinessClientFiles(string pcc,
																									 string businessTitle,
																									 bool includeAgencyFile);

		ClientFileResponse RetrievePersonalClientFiles(string pcc,
																									 string businessTitle,
																									 string personalTitle,
																									 bool includeOtherFiles);

		ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry);
	}
}
