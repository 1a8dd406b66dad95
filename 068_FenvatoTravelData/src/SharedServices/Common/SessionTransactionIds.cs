/*
 * Keeps a process-wide map from service name to that service's latest transaction and trace ids,
 * and renders the map as a readable report. AddSessionTransactionId creates the static dictionary
 * on first use and overwrites any earlier entry for the same service. GetSessionTransactionIDs
 * reads each stored line back by splitting it on the comma in the template.
 */
using System.Collections.Generic;
using System.Text;

namespace Fenvato.TravelData.SharedServices.Common
{
    internal static class SessionTransactionIds
    {
        private static IDictionary<string, string> _sessionTransactionIds;
        /// <summary>
        /// GetSessionTransactionIDs splits stored values on this comma, taking piece 0 as the
        /// transaction line and piece 1 as the trace line.
        /// </summary>
        private const string _sessionTransactionId = "TransactionId: {0} ,TraceId: {1} ";
        private const string _sessionTransactionIdDetails = "Service Name: {0} ";
        private const string _separatorLine = "---------------------------------------------------";

        internal static void AddSessionTransactionId(string serviceName, string transactionId, string traceId)
        {
            if (_sessionTransactionIds == null)
            {
                _sessionTransactionIds = new Dictionary<string, string>();
            }

            string traceIdValue = string.IsNullOrEmpty(traceId) ? "Not Available" : traceId;
            // Example: ("Booking", "42", null) stores "TransactionId: 42 ,TraceId: Not Available "
            // and replaces any earlier value for "Booking". A null serviceName makes the indexer
            // throw ArgumentNullException.
            _sessionTransactionIds[serviceName] = string.Format(_sessionTransactionId, transactionId, traceIdValue);
        }

        internal static string GetSessionTransactionIDs()
        {
            StringBuilder sessionTransactionIds = new StringBuilder();
            if (_sessionTransactionIds == null || _sessionTransactionIds.Count == 0)
            {
                sessionTransactionIds.Append("No SOA service transaction or trace id is present");
                return sessionTransactionIds.ToString();
            }

            sessionTransactionIds.AppendLine("Latest SOA service transaction and trace ids:");
            sessionTransactionIds.AppendLine();
            bool isFirst = true;
            // Entries come out in the dictionary's enumeration order, which Dictionary does not
            // promise to be insertion order; the separator goes before every entry except the
            // first.
            foreach (KeyValuePair<string, string> sessionTransactionIdPair in _sessionTransactionIds)
            {
                if (!isFirst)
                {
                    sessionTransactionIds.AppendLine(_separatorLine);
                }

                sessionTransactionIds.AppendLine(string.Format(_sessionTransactionIdDetails, sessionTransactionIdPair.Key));
                // For the example value, the two pieces are "TransactionId: 42 " and "TraceId: Not
                // Available ", each written on its own line.
                sessionTransactionIds.AppendLine(sessionTransactionIdPair.Value.Split(',')[0]);
                sessionTransactionIds.AppendLine(sessionTransactionIdPair.Value.Split(',')[1]);
                isFirst = false;
            }

            return sessionTransactionIds.ToString();
        }
    }
}
