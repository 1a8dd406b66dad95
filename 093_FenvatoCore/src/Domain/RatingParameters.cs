using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The AAA and NTM rating ranges a search asks for; zero means no bound.
    /// </summary>
    public class RatingParameters : IRatingParameters
    {
        public int AaaMaxRating { get; set; }
        public int AaaMinRating { get; set; }
        public int AaaPriorityOrder { get; set; }
        public int NtmMaxRating { get; set; }
        public int NtmMinRating { get; set; }
        public int NtmPriorityOrder { get; set; }
    }
}
