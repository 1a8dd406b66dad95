/*
 * Holds the path of the replay XML file in the local app-data folder and the relative XPath to its
 * command elements.
 */
using System.IO;

namespace Fenvato.Smartpoint.Plugins.ReplayEntries.Common
{
    public struct Constants
    {
        public static string File { get { return App.UIHelper.LocalAppDataFolder.FullName + @"\Smartpoint.replay.xml"; } }
        public const string NodeRoute = "commands/command";
    }
}
