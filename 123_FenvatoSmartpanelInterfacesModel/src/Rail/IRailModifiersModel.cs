/*
 * Rail search options: single and double via stations with their on/off flags, a maximum
 * connections setting, and a flexibility setting with its own selection flag.
 */
using Fenvato.Smartpanel.Enumerations;

namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IRailModifiersModel
    {
        IRailStationModel SingleVia { get; set; }

        IRailStationModel DoubleVia { get; set; }

        ConnectionType MaximunConnectionsCode { get; set; }

        FlexibilityType FlexibilityCode { get; set; }

        bool IsFlexibilitySelected { get; set; }

        bool IsConnectionsSelected { get; set; }

        bool IsSingleVia { get; set; }

        bool IsDoubleVia { get; set; }
    }
}
