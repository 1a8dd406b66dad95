/*
 * Holds a leg's departure date, origin, destination and SearchGroup, matching same-named
 * IAirLegModel members.
 */
using System;
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Interfaces.Models.Air
{
    public interface IAirLegItineraryCacheModel
    {
        DateTime DepartureDate { get; set; }

        string From { get; set; }

        string To { get; set; }

        SearchGroup SearchGroup { get; set; }
    }
}
