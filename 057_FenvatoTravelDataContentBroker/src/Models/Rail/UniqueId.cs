/*
 * Serializable identifier pairing an Id string with its Type.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class UniqueId
    {
        public string Id { get; set; }

        public string Type { get; set; }
    }
}
