namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// Misma idea que en el precio simple (Price), pero con el añadido de poderse
    /// descomponer en subtotales.
    /// La representación en RCS XSD está descompuesta dado que Price y CompoundPrice
    /// no comparten la misma cabecera XML.
    /// </summary>
    public interface ICompoundPrice
    {
        /// <summary>
        /// Subtotals making up the total.
        /// </summary>
        IEnumerable<PriceComponent> Components { get; }

        Price Total { get; }
    }
}
