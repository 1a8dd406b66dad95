/*
 * Provides the public entry point for parsing a terminal command and sends each command to a
 * parser for its distribution system. The command has one leading 'Z' removed and is then
 * upper-cased and trimmed before it is handed to a shared per-system parser object from the
 * factory. Each of those shared parsers creates a new shop parser for commands starting with "FS"
 * and returns null for anything else.
 */
using System;
using System.Linq;
using Fenvato.GdsCommandParser.TravelTypes;

namespace Fenvato.GdsCommandParser
{
    /// <summary>
    /// terminal command parser
    /// </summary>
    public static class GdsCommandParser
    {       
        #region Public Methods

        /// <summary>
        /// Parse terminal command
        /// </summary>
        /// <param name="gdsType">Gds type</param>
        /// <param name="terminalCommand">terminal Command</param>
        /// <returns>Command instance</returns>
        public static TravelType ParseCommand(GdsType gdsType, string terminalCommand)
        {
            // Remove Z from the Terminal command 
            if (terminalCommand.StartsWith("Z"))
            {
                // The 'Z' check runs before upper-casing and trimming, so only an uppercase 'Z' in
                // the very first position is removed.
                terminalCommand = terminalCommand.Substring(1);
            }

            return GdsCommandParserFactory.GetParser(gdsType).ParseCommand(terminalCommand.ToUpper().Trim());
        }

        #endregion Public Methods
    }

    internal static class GdsCommandParserFactory
    {
        #region Internal Static Methods

        /// <summary>
        /// get Gds-specific parser
        /// </summary>
        /// <param name="gdsType"></param>
        /// <returns>Gds-specific parser</returns>
        public static IGdsCommandParser GetParser(GdsType gdsType)
        {
            // Any GDS type other than Elsavan or Apollo yields null, and ParseCommand then throws
            // a NullReferenceException instead of returning null.
            switch (gdsType)
            {
                case GdsType.Elsavan:
                    return ElsavanGdsCommandParser.Instance;
                case GdsType.Apollo:
                    return ApolloGdsCommandParser.Instance;                
                default: return null;
            }
        }

        #endregion Internal Static Methods
    }

    /// <summary>
    /// This is a lazily created shared instance, built under double-checked locking so that
    /// concurrent first calls create only one object.
    /// </summary>
    internal class ApolloGdsCommandParser:IGdsCommandParser
    {
        #region private Members

        private static readonly object SyncRoot = new object();

        private static ApolloGdsCommandParser _instance;

        public static ApolloGdsCommandParser Instance
        {
            get
            {
                // The check outside the lock avoids taking the lock once the instance exists. The
                // check inside the lock stops a second thread that was waiting on it from creating
                // another instance.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new ApolloGdsCommandParser();
                        }
                    }
                }

                return _instance;
            }
        }

        #endregion private Members

        #region Public Methods

        /// <summary>
        /// A new shop parser is built for each command, so any per-command state stays out of the
        /// shared instance.
        /// </summary>
        public TravelType ParseCommand(string terminalCommand)
        {
            TerminalCommandParser terminalCommandParser = null;

            if (terminalCommand.StartsWith("FS"))
            {
                // Front-end shopper
                terminalCommandParser = new ApolloShopTerminalCommandParser();
            }

            // Commands that do not start with "FS" return null, not an error.
            return terminalCommandParser == null ? null : terminalCommandParser.ParseTerminalCommand(terminalCommand);
        }

        #endregion

    }

    /// <summary>
    /// Elsavan specific GdsCommand parser
    /// </summary>
    internal class ElsavanGdsCommandParser:IGdsCommandParser
    {
        /// <summary>
        /// This works the same way as the Apollo parser: one lazily created instance guarded by its
        /// own lock object.
        /// </summary>
        private static readonly object SyncRoot = new object();

        private static ElsavanGdsCommandParser _instance;

        public static ElsavanGdsCommandParser Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new ElsavanGdsCommandParser();
                        }
                    }
                }

                return _instance;
            }
        }

        #region Public Methods

        /// <summary>
        /// Parse Elsavan Command
        /// </summary>
        /// <param name="terminalCommand"></param>
        /// <returns>details of ElsavanCommand</returns>
        public TravelType ParseCommand(string terminalCommand)
        {
            TerminalCommandParser commandParser = null;

            // Only commands starting with "FS" are parsed, using a new Elsavan shop parser each
            // time. All other commands return null.
            if(terminalCommand.StartsWith("FS"))
            {
                // Front-end shopper
                commandParser = new ElsavanShopTerminalCommandParser();
            }

            return commandParser == null ? null : commandParser.ParseTerminalCommand(terminalCommand);
        }

        #endregion
    } 
}
