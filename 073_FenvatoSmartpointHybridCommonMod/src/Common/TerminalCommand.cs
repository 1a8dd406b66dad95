using System;

using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    using System.Windows;

    /// <summary>
    /// Builds the terminal command strings used to fetch plugin metadata and the agent's email.
    /// </summary>
    internal static class TerminalCommand
    {
        const string GetPluginsCommand = "ZTASGETPLUGINS";
        const string MoveDownModifier = "*MD";
        const string MoveTopModifier = "*MT";

        const string _encodeWithBase64 = "C";
 
        internal static string ToFetchEmailFor(string user) => $"STD/{user}/*EM";

        /// <summary>
        /// Generates the commands to fetch the metadata for plugins.
        /// </summary>
        /// <returns><see cref="Tuple{T1, T2, T3}"/></returns>
        internal static Tuple<string, string, string> ToGetPluginMetadata() 
            => ToGetPluginMetadata(CoreHelper.SmartpoinBuildVersion);

        /// <summary>
        /// Generates the commands to fetch the metadata for plugins.
        /// </summary>
        /// <param name="version"></param>
        /// <returns><see cref="Tuple{T1, T2, T3}"/></returns>
        internal static Tuple<string, string, string> ToGetPluginMetadata(string version)
            => new Tuple<string, string, string>(
                $"{GetPluginsCommand}/{version}/{_encodeWithBase64}",
                $"{GetPluginsCommand}{MoveDownModifier}",
                $"{GetPluginsCommand}{MoveTopModifier}");
                
    }
}
