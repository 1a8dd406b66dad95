namespace Fenvato.TravelData
{
    /// <summary>
    /// Container to represent a Keyword.
    /// </summary>
    public sealed class Keyword
    {
        /// <summary>
        /// Only this assembly can create a keyword or set its code and description.
        /// </summary>
        internal Keyword()
        {
        }

        /// <summary>
        /// Specifies the keyword code.
        /// </summary>
        public string Code { get; internal set; }

        /// <summary>
        /// Specifies the keyword description.
        /// </summary>
        public string Description { get; internal set; }
    }
}
