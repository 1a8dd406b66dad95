using System.Linq;
using Fenvato.HostAccess.Helpers;


namespace Fenvato.HostAccess.GarrenixHostPlugin.CDSConfiguration
{
    /// <summary>
    /// Device types from CdsDataTypes.h
    /// </summary>
    internal enum DeviceEnums
    {
        Not_Device              = 0x00000000,   //?	0d	0	31 Purple 5 rePacIt

        Unknown                 = 0x00010000,  // ? 65536
        File_Device             = 0x00020000,  // ? 131072 %SDDIR%\Data\CDS\DeviceFiles
        Virtual_ETKT            = 0x00020001,  // ? 131073  b,e
        Itinerary_File          = 0x00020002,  // ? 131074  b,e
        US_Interface_File       = 0x00020003,  // ? 131075 b,e
        EC_Interface_File       = 0x00020004,  // ? 131076 b,e

        CRT                     = 0x00040000,  // ? 262144 Grey 3 Blue 2-3 HPAirmail device ON host   Blue 3 TTY HPPrinter
        DIR                     = 0x00040001,  // ? 262145
        Diagnostic              = 0x00040002,  // ? 262146

        Curbside                = 0x00100000,  // ? 1048576

        Printer_Device          = 0x00200000,  // ? 2097152  
        ATB                     = 0x00200001,  // ? 2097153  NT
        ATB2                    = 0x00200002,  // ? 2097154  NT
        Boarding_Pass           = 0x00200004,  // ? 2097156  HP2202
        Hard_Copy               = 0x00200008,  // ? 2097160  HPInkColor / epublisher (Default Device)
        Bag_Tag                 = 0x00200010,  // ? 2097168  HPBagTag
        Itinerary               = 0x00200020,  // ? 2097184      
        TAT                     = 0x00200040,  // ? 2097216  HP1120COLR
        Ticket                  = 0x00200080,  // ? 2097280  prints tickets for TE   eg OrionPrinter
        MultiFunction           = 0x00200400,  // ? 2098176  HPPSC2170series especially for A&V

        /// <summary>
        /// Interface and Interface_Cable are added on top of a base device type rather than used
        /// alone.
        /// </summary>
        Invoice                 = 0x00201000,  // ? 2101248  Deprecated Printer Emulator device type
        Interface               = 0x00202000,  // ? 2105344  ... used in addition to one or more of the above device types, for a device that acts as a travel agency/airline interface
        Interface_Cable         = 0x00204000   // ? 2113536  ... used in addition to the interface device type, for a device that can have a serial or parallel cable attached to communicate through
    }
}
