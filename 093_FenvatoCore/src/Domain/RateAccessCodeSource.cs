namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Source of rate access code
    /// </summary>
    public enum RateAccessCodeSource
    {
        /// <summary>
        /// Unknown is 0, so any unassigned field or default value of this enum reads as Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Entered as a command: #HOTELACCESSCODE ABC123.
        /// </summary>
        Command = 1,

        /// <summary>
        /// Hotel Smartpoint was being toggled off and on
        /// </summary>
        Other = 2,

        BusinessFile = 3,
        ClientFile = 4,
        Negotiated = 5,
        MultiLevelRate = 6,
        Sell = 7,
        ConfigurableFareDisplay = 8
    }
}
