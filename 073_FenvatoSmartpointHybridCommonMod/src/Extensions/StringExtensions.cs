/*
 * Converts strings into agent alert messages and into uppercase hexadecimal SHA-256 digests.
 */
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.HybridCommonModule.Extensions
{
    using System;

    internal static class StringExtensions
    {
        /// <summary>
        /// Builds a simple alert tagged with source "WebView2" whose summary is the given text.
        /// </summary>
        public static AgentAlertMessage ToAgentAlert(this string message)
        {
            return new AgentAlertMessage
            {
                Source = "WebView2",
                ContentType = MessageContentTypeEnum.Simple,
                MessageType = MessageTypeEnum.None,
                SummaryMessage = message,
            };
        }

        /// <summary>
        /// Same alert plus a Restart button whose action asks the core helper to restart the
        /// application.
        /// </summary>
        public static AgentAlertMessage ToAgentAlertRestart(this string message)
        {
            return new AgentAlertMessage
            {
                Source = "WebView2",
                ContentType = MessageContentTypeEnum.Simple,
                MessageType = MessageTypeEnum.None,
                ActionButtonTextContent = "Restart",
                Action = () => CoreHelper.Instance.RestartSmartpoint(),
                SummaryMessage = message,
            };
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the input; CachedFile names cache files with this, so equal
        /// input always gives the same name.
        /// </summary>
        internal static string ToSha256(this string input)
        {
            var sha256 = System.Security.Cryptography.SHA256.Create();

            // Convert the input string to bytes
            var bytes = System.Text.Encoding.UTF8.GetBytes(input);

            // Compute the hash
            var hash = sha256.ComputeHash(bytes);

            // Convert the byte array to a hexadecimal string
            var stringBuilder = new System.Text.StringBuilder();
            foreach (var b in hash)
            {
                // "X2" writes each byte as two uppercase hex digits, so the 32 hash bytes become
                // 64 characters.
                stringBuilder.Append(b.ToString("X2"));
            }

            return stringBuilder.ToString();
        }

    }
}
