namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class for Rate SEP Text
    /// </summary>
    public sealed class RateSepText
    {


        /// <summary>
        /// Specifies the number.
        /// </summary>
        public string Num { get; internal set; }


        /// <summary>
        /// Specifies the text.
        /// </summary>
        public string Txt { get; internal set; }
    }
}
