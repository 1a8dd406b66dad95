namespace Fenvato.Core.Services.SearchParser.Worldspan
{
    /// <summary>
    /// A reference point code split into its name and its state or country; an empty instance
    /// stands for a code that could not be decoded.
    /// </summary>
    public class DecodedReferencePoint
    {
        public DecodedReferencePoint()
        {
        }

        public DecodedReferencePoint(string name, string stateCode, string countryCode = null)
        {
            Name = name;
            StateCode = stateCode;
            CountryCode = countryCode;
        }

        public string Name { get; }
        public string StateCode { get; }
        public string CountryCode { get; }
    }
}
