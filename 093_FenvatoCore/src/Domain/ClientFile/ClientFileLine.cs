namespace Fenvato.Core.Domain.ClientFile
{
    /// <summary>
    /// One line of a client file with its move and secondary indicators.
    /// </summary>
    public class ClientFileLine
    {
        public int Number { get; set; }
        public string MoveIndicator { get; set; }
        public string SecondaryIndicator { get; set; }
        public string Text { get; set; }
    }
}
