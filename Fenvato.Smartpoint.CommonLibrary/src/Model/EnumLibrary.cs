namespace Fenvato.Smartpoint.CommonLibrary.Model
{
    /// <summary>Enumerations shared by the search and sell controls.</summary>
    public static class EnumLibrary
    {
        /// <summary>Kind of an entry of a location list: a location that can be chosen, or a heading between groups.</summary>
        public enum TypeItem
        {
            Main,
            Header
        }
    }
}
