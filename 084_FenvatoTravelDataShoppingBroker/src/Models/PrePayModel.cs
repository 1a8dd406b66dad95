/*
 * Holds a prepaid account for display: its id, type and status, customer name parts, program,
 * credit and card, a selection flag and related travelers.
 */
using System;
using System.Collections.Generic;

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class PrePayModel
    {
        public string Id { get; set;  }

        public string Type { get; set;  }

        public string StatusCode { get; set; }

        public string CustomerPrefix { get; set; }
       
        public string CustomerName { get; set; }

        public string CustomerLastName { get; set; }
       
        /// <summary>
        /// Stored as given, not built from the prefix and name parts; whoever fills the model sets
        /// it.
        /// </summary>
        public string CustomerFullNameWithPrefix { get; set; }

        public string AccountCertificateNumber { get; set; }
       
        public string AccountProgramName { get; set; }
        
        public int AccountInitialCredit { get; set; }
        
        public int AccountCurrentBalance { get; set; }
        
        public int Check { get; set; }
       
        public bool IsSelected { get; set; }
        
        public string AccountCardNumber { get; set; }

        public override string ToString()
        {
            // Yields 'Id - full name - program', a newline, then 'Current balance: ' and the
            // balance. Id 7, program P and balance 150 give '7 - name - P', a newline, then
            // 'Current balance: 150'.
            return (Id + " - " + CustomerFullNameWithPrefix + " - " + AccountProgramName + Environment.NewLine + "Current balance: " + AccountCurrentBalance);
        }

        public string RemainingCredit { get; set; }
        
        public string CombinedValue { get; set; }
        
        public List<RelatedTraveler> RelateTravelers { get; set; }
    }
}
