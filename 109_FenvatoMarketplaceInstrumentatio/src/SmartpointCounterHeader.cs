/*
 * Holds the six string identifiers attached to a counter update, and compares headers by value
 * over all six.
 */
namespace Fenvato.Marketplace.Instrumentation
{
    public class SmartpointCounterHeader
    {
        private string son;
        private string pcc;
        private string gtid;
        private string clientId;
        private string spVersion;
        private string gdVersion;

        public override bool Equals(object obj)
        {
            // Compares the raw fields, so a null field is unequal to an empty string, even though
            // both read as empty through the properties.
            SmartpointCounterHeader h = obj as SmartpointCounterHeader;
            if (h == null) return false;
            else return son == h.son && pcc == h.pcc && gtid == h.gtid && clientId == h.clientId &&
                        spVersion == h.spVersion && gdVersion == h.gdVersion;
        }
        public override int GetHashCode()
        {
            // Null fields concatenate as empty text, so headers that are equal under Equals always
            // produce the same hash.
            return (clientId + gdVersion + gtid + pcc + son + spVersion).GetHashCode();
        }

        /// <summary>
        /// Each getter maps an unset field to an empty string, so callers never receive null.
        /// </summary>
        public string SON { get {return son ?? string.Empty;} set { this.son = value; } }
        public string Pcc { get { return pcc ?? string.Empty; } set { this.pcc = value; } }
        public string Gtid { get { return gtid ?? string.Empty; } set { this.gtid = value; } }
        public string ClientId { get { return clientId ?? string.Empty; } set {this.clientId = value; } }
        public string SPVersion { get { return spVersion ?? string.Empty; } set {this.spVersion = value; } }
        public string GDVersion { get { return gdVersion ?? string.Empty; } set {this.gdVersion = value; } }
    }
}
