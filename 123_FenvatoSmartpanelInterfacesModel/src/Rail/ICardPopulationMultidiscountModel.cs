/*
 * Groups a list of ICardModel cards for multi-discount data.
 */
using System.Collections.Generic;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface ICardPopulationMultidiscountModel
    {
        List<ICardModel> Cards { get; set; }
    }
}
