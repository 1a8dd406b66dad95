namespace Fenvato.Smartpoint.CommonLibrary.Model
{
    /// <summary>A city or airport offered in the city pickers: its IATA code and names.</summary>
    public class CityLocationModel
    {
        public string Name { get; set; }

        public string IataCode { get; set; }

        public string CityName { get; set; }

        public string CountryName { get; set; }
    }
}
