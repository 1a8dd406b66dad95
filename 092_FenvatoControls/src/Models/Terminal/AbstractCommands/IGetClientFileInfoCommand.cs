/*
 * Terminal command that also exposes read-only client file details: agency Pcc, business and
 * personal titles, file type and two behaviour flags.
 */
using Fenvato.Core.Domain.TravelScreen;

namespace Fenvato.Controls.Models.Terminal.AbstractCommands
{
    public interface IGetClientFileInfoCommand : ITerminalCommand
    {
        string AgencyPcc { get; }

        string BusinessTitle { get; }
        string PersonalTitle { get; }
        //pcc or personal
        ClientFileType FileType { get; }
        bool ForceShowTargetFile { get; }
        bool CheckAssociationRequired { get; }
    }
}
