/*
 * Transportation filter options with a priority order; ApplyTransportationFilter is a separate
 * on/off switch from the list.
 */
using System.Collections.Generic;
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface ITransportationParameters
    {
        List<TransportationType> TransportationOptions { get; set; }
        int TransportationPriorityOrder { get; set; }
        bool ApplyTransportationFilter { get; set; }
    }
}
