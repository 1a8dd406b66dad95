/*
 * Holds one linear fare component, which only this library can create, from a regular-expression
 * match and three position flags.
 */
using System.Text.RegularExpressions;

namespace Fenvato.DesktopHelper {
    public class LinearFareComponent {
        #region -Constructors---------------------------------

        internal LinearFareComponent(Match match, bool start, bool lastSectorWasSurface, bool startCityIsEndCityOfLastSegment)
        {
        }

        #endregion
    }
}
