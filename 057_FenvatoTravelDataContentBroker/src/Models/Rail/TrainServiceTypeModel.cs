/*
 * Serializable id and value pair describing a train service type.
 */
using System;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    [Serializable]
    public class TrainServiceTypeModel
    {
        public string Id { get; set; }

        public string Value { get; set; }
    }
}
