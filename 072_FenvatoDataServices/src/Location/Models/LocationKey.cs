/*
 * Dictionary key pairing a location code with an airport flag, so one code can be stored both as
 * an airport row and as a non-airport row. Equality compares Code ordinally and case-sensitively,
 * and a null Code hashes as zero.
 */
namespace Fenvato.DataServices.Location.Models
{
    internal class LocationKey
    {
        public LocationKey(string code, bool isAirport)
        {
            this.Code = code;
            this.IsAirport = isAirport;
        }

        public string Code { get; set; }

        public bool IsAirport { get; set; }

        public override int GetHashCode()
        {
            return ((Code != null ? Code.GetHashCode() : 0) * 397) ^ IsAirport.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as LocationKey);
        }

        public bool Equals(LocationKey obj)
        {
            return obj != null && string.Equals(obj.Code, this.Code) && obj.IsAirport == this.IsAirport;
        }
    }
}
