/*
 * Records the terminal's active client profile when constructed and re-sends a command for it when
 * disposed. Contexts are stacked per thread, so Current yields the innermost open one. The
 * constructor sends "C*R". It reads the profile name from the first reply line and its type from
 * the second, then picks the personal, business or agency pattern by that type. From the match it
 * builds "S*" plus the PCC, business and person parts, and falls back to plain "S*" whenever the
 * reply cannot be used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.Core.Services;
using Fenvato.SmartpointClient.Factories.Interfaces;

namespace Fenvato.SmartpointClient.Helpers
{
    public class ProfileSensitiveContext : IDisposable
    {
        /// <summary>
        /// Example: "P1/ACMECO-TRAVELER1 PREF-BP" gives PCC "P1", no Agency, Business "ACMECO",
        /// Person "TRAVELER1" and PrefType "BP". The pattern is unanchored and needs whitespace
        /// after the person part.
        /// </summary>
        private static readonly Regex personalProfileRegex = new Regex(
            @"(?<PCC>[A-Z0-9]+)(\s)*(\/(?<Agency>.*))?\/(?<Business>[A-Z0-9\s]{1,21})-(?<Person>[A-Z0-9\s]{1,21})(\s+)(\s*PREF-(?<PrefType>B?P))?",
            RegexOptions.Compiled);
        private static readonly Regex businessProfileRegex = new Regex(
            @"(?<PCC>[A-Z0-9]+)(\s)*\/(?<Agency>.*)\/(?<Business>[A-Z0-9\s]{1,21})(\s+)(\s*PREF-(?<PrefType>B))?",
            RegexOptions.Compiled);
        private static readonly Regex agencyProfileRegex = new Regex(
            @"(?<PCC>[A-Z0-9]+)(\s)*\/(?<Agency>.*)",
            RegexOptions.Compiled);

        /// <summary>
        /// A ThreadStatic field starts null on every thread, so the constructor creates the stack
        /// on first use per thread.
        /// </summary>
        [ThreadStatic]
        private static Stack<ProfileSensitiveContext> contextStack;
        private static readonly List<string> excludedPCCs = new List<string> {"HTL"};

        private readonly IDesktopFactory desktopFactory;
        private readonly ILoggingService loggingService;
        /// <summary>
        /// Fixed at construction, so it reflects the profile active when the context was opened,
        /// not when it is disposed.
        /// </summary>
        private readonly string profileCommand;

        public ProfileSensitiveContext(IDesktopFactory desktopFactory, ILoggingService loggingService)
        {
            this.desktopFactory = desktopFactory;
            this.loggingService = loggingService;

            this.profileCommand = this.GetActiveProfileCommand();

            if (contextStack == null)
            {
                contextStack = new Stack<ProfileSensitiveContext>();
            }
            contextStack.Push(this);
        }

        public static ProfileSensitiveContext Current => contextStack != null && contextStack.Count > 0 ? contextStack.Peek() : null;

        public void Dispose()
        {
            // Every return path of GetActiveProfileCommand starts with "S*", so this test passes
            // and a command is always sent.
            if (!string.IsNullOrWhiteSpace(this.profileCommand))
            {
                this.desktopFactory.SendTerminalCommand(this.profileCommand);
            }

            // Pops whatever is on top, not necessarily this instance, so nested contexts must be
            // disposed on their own thread in reverse order of creation.
            contextStack?.Pop();
        }

        private string GetActiveProfileCommand()
        {
            this.loggingService.LogInfo((string)null, null);
            const string defaultResult = "S*";

            var result = this.desktopFactory.SendTerminalCommand("C*R");
            // With fewer than two reply lines there is no type line to choose a pattern, so the
            // default is used.
            if (result == null || result.Count <= 1)
            {
                return defaultResult;
            }

            var profileName = result[0].Trim();
            if (profileName == "FILE DISPLAY REQUIRED")
            {
                return defaultResult;
            }

            var profileType = result[1].Trim();
            Regex profileRegexType;
            // The prefix tests ignore case, so "PERSONAL FILE" picks the personal pattern; an
            // unknown type is logged and falls back to "S*".
            if (profileType.StartsWith("personal", StringComparison.InvariantCultureIgnoreCase))
            {
                profileRegexType = personalProfileRegex;
            }
            else if (profileType.StartsWith("business", StringComparison.InvariantCultureIgnoreCase))
            {
                profileRegexType = businessProfileRegex;
            }
            else if (profileType.StartsWith("agency", StringComparison.InvariantCultureIgnoreCase))
            {
                profileRegexType = agencyProfileRegex;
            }
            else
            {
                this.loggingService.LogInfo($"Not supported client file type '{profileType}'", null);
                return defaultResult;
            }

            var match = profileRegexType?.Match(profileName);
            if (match != null && match.Success)
            {
                var command = new StringBuilder(defaultResult);

                var pccGroup = match.Groups["PCC"];
                if (pccGroup.Success)
                {
                    if (excludedPCCs.Exists(p => p == pccGroup.Value))
                    {
                        return defaultResult;
                    }

                    command.Append(pccGroup.Value + '/');
                }

                var businessGroup = match.Groups["Business"];
                if (businessGroup.Success)
                {
                    command.Append(businessGroup.Value.Trim() ?? string.Empty);
                }

                var personGroup = match.Groups["Person"];
                if (personGroup.Success)
                {
                    command.Append("-" + personGroup.Value.Trim());
                }

                var prefTypeGroup = match.Groups["PrefType"];
                // Only PrefType "BP" adds the factory's PillowCharacter, while "B" or "P" add
                // nothing. The example above gives "S*P1/ACMECO-TRAVELER1" followed by that
                // character.
                if (prefTypeGroup.Success && prefTypeGroup.Value == "BP")
                {
                    command.Append(desktopFactory.PillowCharacter);
                }

                return command.ToString();
            }

            return defaultResult;
        }
    }
}
