namespace Fenvato.Controls.Services.CommandHandling.Worldspan
{
    /// <summary>
    /// Kinds of processing for this command, as the member summaries give them.
    /// </summary>
    public enum CommandHa1PType
    {
        /// <summary>
        /// Processing available hotel (line select)
        /// </summary>
        LineSelect,
        /// <summary>
        /// Modifying an existing search
        /// </summary>
        ShortSearch,
        /// <summary>
        /// Processing the group hotels (verify search)
        /// </summary>
        LongSearch,
    }
}
