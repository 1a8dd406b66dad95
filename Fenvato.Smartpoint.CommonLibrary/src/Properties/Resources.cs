/*
 * Each property returns a fixed English constant: the city prompt and the messages asking for an
 * origin or a destination.
 */
namespace Fenvato.Smartpoint.CommonLibrary.Properties
{
    /// <summary>Texts of the shared controls.</summary>
    public static class Resources
    {
        public static string SELECT_CITY { get { return "Select a city"; } }

        public static string ORIGIN_REQUIRED_MESSAGE { get { return "Please select an origin."; } }

        public static string DESTINATION_REQUIRED_MESSAGE { get { return "Please select a destination."; } }
    }
}
