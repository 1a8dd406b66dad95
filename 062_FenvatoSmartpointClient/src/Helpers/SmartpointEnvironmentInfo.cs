/*
 * Reports which Smartpoint environment the terminal is on by sending "IS INT" and matching the
 * first reply line naming "ENVIRONMENT-" followed by PREPROD, UT, PROD or a QA value. The answer
 * is computed lazily once and cached. A connection change replaces the Lazy, so the next read asks
 * the terminal again.
 */
using System;
using System.Text.RegularExpressions;
using Fenvato.Core.Interfaces;
using Fenvato.Core.Settings;
using Fenvato.SmartpointClient.Factories.Interfaces;

namespace Fenvato.SmartpointClient.Helpers
{
    public class SmartpointEnvironmentInfo : ISmartpointEnvironmentInfo
    {
        private const string Prod = "PROD";
        private const string PreProd = "PREPROD";
        private const string QA = "QA";
        private const string UT = "UT";

        /// <summary>
        /// Not readonly because each connection change swaps in a fresh Lazy.
        /// </summary>
        private Lazy<SmartpointEnvironmentType> smartpointEnvironmentType;
        private readonly IDesktopFactory desktopFactory;

        public SmartpointEnvironmentInfo(IDesktopFactory desktopFactory)
        {
            this.desktopFactory = desktopFactory;
            this.smartpointEnvironmentType = new Lazy<SmartpointEnvironmentType>(this.GetSmartpointEnvironmentType);
            this.desktopFactory.OnFactoryConnectionChanged += this.OnFactoryConnectionChanged;
        }

        public SmartpointEnvironmentType SmartpointEnvironment
        {
            get { return this.smartpointEnvironmentType.Value; }
        }

        private void OnFactoryConnectionChanged(string connectionName)
        {
            this.smartpointEnvironmentType = new Lazy<SmartpointEnvironmentType>(this.GetSmartpointEnvironmentType);
        }

        private SmartpointEnvironmentType GetSmartpointEnvironmentType()
        {
            foreach (var line in this.desktopFactory.SendTerminalCommand("IS INT"))
            {
               // Example: "HOST ENVIRONMENT-QA3 A" captures "QA3 A", which starts with "QA" and
               // gives QA. Lines that do not match are skipped, and when no line matches the
               // result is Unknown.
               var match = EnvironmentCheck.Match(line.Trim());
                if (match.Success)
                {
                    var envString = match.Groups["envString"].Value;
                    if (envString == Prod)
                    {
                        return SmartpointEnvironmentType.Prod;
                    }
                    if (envString == PreProd)
                    {
                        return SmartpointEnvironmentType.PreProd;
                    }
                    if (envString.StartsWith(QA))
                    {
                        return SmartpointEnvironmentType.QA;
                    }
                    if (envString.StartsWith(UT))
                    {
                        return SmartpointEnvironmentType.UT;
                    }
                }
            }

            return SmartpointEnvironmentType.Unknown;
        }

        /// <summary>
        /// The pattern is case-sensitive and needs whitespace before "ENVIRONMENT-". The UT
        /// alternative captures only those two letters, so "UT2" yields "UT". As a static field it
        /// is initialised before any instance uses it.
        /// </summary>
        private static readonly Regex EnvironmentCheck = new Regex(@"\sENVIRONMENT-(?<envString>" + PreProd + "|" + UT + "|" + Prod + "|(" + QA + ".*))");
    }
}
