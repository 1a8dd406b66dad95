/*
 * Holds three strings; ShortName is stored separately and is never derived from Name.
 */
namespace Fenvato.LocalData
{
    public class Hotel
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
    }
}
