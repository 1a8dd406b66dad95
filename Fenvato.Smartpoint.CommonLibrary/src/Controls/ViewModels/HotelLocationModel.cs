namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>An area a hotel search can ask for (airport, downtown, beach ...): its host code and name.</summary>
    public class HotelLocationModel
    {
        /// <summary>Host code of the area (A, D, BE ...), written after /L- in the entry.</summary>
        public string Code { get; set; }

        /// <summary>Name of the area: the name of its HotelLocation value.</summary>
        public string Description { get; set; }

        public override string ToString()
        {
            return this.Description;
        }
    }
}
