using System.Runtime.CompilerServices;

// The cryptic converter (part 094) fills the model through its internal setters and reads the
// host codes with the Elsavan EnumHelper.
[assembly: InternalsVisibleTo("Fenvato.CrypticConverter")]

// The Smartpoint program (part 126) fills the host settings and access contexts through their
// internal setters and switches the travel data tracing.
[assembly: InternalsVisibleTo("Fenvato.Smartpoint")]

// The content broker client (parts 057, 084 and 091) fills fares, segments and responses through
// the internal setters and uses the internal Elsavan helpers.
[assembly: InternalsVisibleTo("Fenvato.TravelData.ContentBroker")]

// The calculator (part 128) groups the segments of a fare line with the Elsavan connection
// reviewer.
[assembly: InternalsVisibleTo("Fenvato.Smartpoint.Calculator")]

// The hotel and car sell plug-ins (parts 032 and 039) build the frequent flyer of a sell from the
// agent's entry through its internal setters.
[assembly: InternalsVisibleTo("Fenvato.Smartpoint.Plugins.HotelSell")]
[assembly: InternalsVisibleTo("Fenvato.Smartpoint.Plugins.CarSell")]

// The demo recent trip provider (part 065) builds its sample booking segments through the
// internal setters.
[assembly: InternalsVisibleTo("Fenvato.RecentTripsProvider.Demo")]

// The smart panel core (part 121) builds the air segments of a search itinerary through the
// internal constructor and setters.
[assembly: InternalsVisibleTo("0098.00.Smartpanel.Core")]

// The PNR Assist policy provider (part 118) writes a rule's cabin as the booking class of its
// filed-fare search with the Elsavan class codes.
[assembly: InternalsVisibleTo("Fenvato.PolicyProvider.PNRAssist")]

// The desktop helper (part 095) reads the host's HMCT and @LT screens with the travel model's
// reading, into the values it holds.
[assembly: InternalsVisibleTo("Fenvato.DesktopHelper")]
