/*
 * Treats two policy messages as equal when message type, content type and summary text all match,
 * so hashed collections and Distinct drop duplicates.
 */
using System.Collections.Generic;
using Fenvato.PolicyGateway.Models;

namespace Fenvato.PolicyGateway.Comparers
{
    public class PolicyMessageComparer : IEqualityComparer<PolicyMessageModel>
    {
        public bool Equals(PolicyMessageModel x, PolicyMessageModel y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x is null || y is null)
                return false;
            // Title and MessageAction play no part, and each compared member on x is dereferenced,
            // so a null there throws.
            return x.MessageType.Equals(y.MessageType) && x.ContentType.Equals(y.ContentType) && x.SummaryMessage.Equals(y.SummaryMessage);
        }

        public int GetHashCode(PolicyMessageModel value)
        {
            if (value is null) return 0;

            int hashMessageType = value.MessageType.GetHashCode();
            int hashContentType = value.ContentType.GetHashCode();
            int hashSummaryMessage = value.SummaryMessage.GetHashCode();

            // XOR of the three member hashes.
            return hashMessageType ^ hashContentType ^ hashSummaryMessage;
        }
    }
}
