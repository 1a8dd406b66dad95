/*
 * Describes a carrier by name plus two lists of host strings, one for cancel and refund and one
 * for void and exchange. Each property simply stores and returns its backing field without checks.
 */
using System.Collections.Generic;

namespace Fenvato.TicketHelper
{
    public class Carrier
    {
        string _name;
        public string Name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }

        List<string> _cancelRefundHosts;
        /// <summary>
        /// Null until assigned. The setter keeps the caller's own list, so later edits to that list
        /// show here.
        /// </summary>
        public List<string> CancelRefundHosts
        {
            set
            {
                _cancelRefundHosts = value;
            }
            get
            {
                return _cancelRefundHosts;
            }
        }

        List<string> _voidExchangeHosts;
        public List<string> VoidExchangeHosts
        {
            set
            {
                _voidExchangeHosts = value;
            }
            get
            {
                return _voidExchangeHosts;
            }
        }

    }
}
