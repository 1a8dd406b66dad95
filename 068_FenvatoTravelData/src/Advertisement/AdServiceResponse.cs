/*
 * Wraps a sequence of AdInfo records; Items stays null until assigned.
 */
using System.Collections.Generic;

namespace Fenvato.TravelData.Advertisement
{
    public class AdServiceResponse
    {
        public IEnumerable<AdInfo> Items { get; set; }
    }
}
