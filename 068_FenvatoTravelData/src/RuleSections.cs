namespace Fenvato.TravelData
{
    /// <summary>
    /// Rule categories that can be asked for by number in a fare quote rules request: 0 asks for
    /// all paragraphs, any other number for that category alone.
    /// </summary>
    public static class RuleSections
    {
        public const int All = 0;

        public const int Penalties = 16;
    }
}
