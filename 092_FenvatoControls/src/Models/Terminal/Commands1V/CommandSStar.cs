/*
 * Models the S* terminal entry as a read-only client-file lookup. TryGetCommand passes the text
 * and the S* definition to the base class. The agency, business and personal values are then read
 * from named groups of the CommandSStar pattern applied to CommandText, matched again on every
 * read. An invalid command gives null for each value and Unknown for FileType. Otherwise FileType
 * follows from which titles were captured.
 */
using System.Text.RegularExpressions;

using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Core.Domain.TravelScreen;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Terminal.Commands1V
{
    public class CommandSStar : TerminalCommandBase, IGetClientFileInfoCommand
    {
        /// <summary>
        /// Returned by Command and passed as the definition to the base TryGetCommand.
        /// </summary>
        private const string CommandDefinition = "S*";

        public override Regex Pattern { get; } = CommandRegularExpressions.CommandSStar;

        public override bool IsReadOnly { get; } = true;

        public CommandSStar()
        {
        }

        public CommandSStar(string commandText)
            : base(commandText)
        {
        }

        /// <summary>
        /// Always true here, while the CommandShow*ClientFile classes in this document return
        /// false.
        /// </summary>
        public bool CheckAssociationRequired
        {
            get
            {
                return true;
            }
        }

        public bool ForceShowTargetFile
        {
            get
            {
                return false;
            }
        }

        public override string Command
        {
            get
            {
                return CommandDefinition;
            }
        }

        public override bool IsInvokingCommandTemplatesUpdate { get; }

        public string AgencyPcc
        {
            get
            {
                if (!this.IsValid)
                {
                    return null;
                }

                // The match is repeated on each read, so the value follows CommandText; a group
                // absent from the match yields null, not an empty string.
                Match match = this.Pattern.Match(this.CommandText);
                if (!match.Groups["agencyPcc"].Success)
                {
                    return null;
                }

                return match.Groups["agencyPcc"].Value;
            }
        }

        public string BusinessTitle
        {
            get
            {
                if (!this.IsValid)
                {
                    return null;
                }

                Match match = this.Pattern.Match(this.CommandText);
                if (!match.Groups["businessTitle"].Success)
                {
                    return null;
                }

                return match.Groups["businessTitle"].Value;
            }
        }

        public string PersonalTitle
        {
            get
            {
                if (!this.IsValid)
                {
                    return null;
                }

                Match match = this.Pattern.Match(this.CommandText);
                if (!match.Groups["personalTitle"].Success)
                {
                    return null;
                }

                return match.Groups["personalTitle"].Value;
            }
        }

        public ClientFileType FileType
        {
            get
            {
                if (!this.IsValid)
                {
                    return ClientFileType.Unknown;
                }

                // Business and personal titles together give Personal, and a business title alone
                // gives Business. Without a business title the result is Agency, even if a
                // personal title was captured.
                if (!string.IsNullOrEmpty(this.BusinessTitle))
                {
                    if (!string.IsNullOrEmpty(this.PersonalTitle))
                    {
                        return ClientFileType.Personal;
                    }
                    else
                    {
                        return ClientFileType.Business;
                    }
                }
                else
                {
                    return ClientFileType.Agency;
                }
            }
        }

        public static bool TryGetCommand(string commandText, out CommandSStar command)
        {
            return TryGetCommand(commandText, CommandDefinition, out command);
        }
    }
}
