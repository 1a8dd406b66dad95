/*
 * Supplies a fixed Business-level client-file request that is not parsed from terminal text. It
 * implements IGetClientFileInfoCommand directly rather than through TerminalCommandBase. All
 * members are constants except the settable ForceShowTargetFile and Parameters. Command text and
 * titles are empty and IsValid is always true, so no matching is needed before use.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Domain.TravelScreen;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1GV
{
    public class CommandShowBusinessClientFile : IGetClientFileInfoCommand
    {
        /// <summary>
        /// False here, while the parsed C* and S* entries return true.
        /// </summary>
        public bool CheckAssociationRequired
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Settable here, whereas the parsed C* and S* entries always return false.
        /// </summary>
        public bool ForceShowTargetFile { get; set; }

        public string AgencyPcc
        {
            get
            {
                return string.Empty;
            }
        }

        public string BusinessTitle
        {
            get
            {
                // Empty even though the file type is Business, so the level comes from FileType
                // alone and not from a title.
                return string.Empty;
            }
        }

        public string PersonalTitle
        {
            get
            {
                return string.Empty;
            }
        }

        public ClientFileType FileType
        {
            get
            {
                // Fixed to Business, which differs from the title rule in CommandCStar and
                // CommandSStar, where an empty business title would give Agency.
                return ClientFileType.Business;
            }
        }

        public string Command
        {
            get
            {
                return string.Empty;
            }
        }

        public string Parameters { get; set; }

        public Regex Pattern
        {
            get
            {
                // A new Regex with an empty pattern is built on every read; it matches any input
                // with a zero-length match at the start.
                return new Regex(string.Empty);
            }
        }

        public string CommandText
        {
            get
            {
                return string.Empty;
            }
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public string InvalidMessage
        {
            get
            {
                return string.Empty;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool AllowPrefix
        {
            get { return false; }
        }

        public bool IsInvokingCommandTemplatesUpdate
        {
            get
            {
                return false;
            }
        }

        public bool RequireIntegerParameter
        {
            get
            {
                return false;
            }
        }

        public bool RequireTextSubstitutionOnFly
        {
            get
            {
                return false;
            }
        }

        public bool RequireTravelerInformationDisplay
        {
            get { return true; }
        }
    }
}
