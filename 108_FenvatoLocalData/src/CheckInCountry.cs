/*
 * Stores three settable strings with no validation, defaults or links between them.
 */
namespace Fenvato.LocalData
{
    public class CheckInCountry
    {
        public string Code { get; set; }
        public string Region { get; set; }
        public string Name { get; set; }        
    }
}
