using System;
using System.Globalization;
using System.Security;
using System.Xml;
using Fenvato.GDTools;

namespace Fenvato.TicketReport
{
    /// <summary>
    /// Runs a report search (on its own thread): for each PCC the main form lists, asks the host
    /// for the PCC's ticket report over the period and hands the tickets and the PCC's totals to
    /// the form as they come. Setting Terminate or CancellationPending stops it before the next PCC.
    /// </summary>
    public class PccMonitor
    {
        public PccMonitor()
        {
            SearchedCurrency = string.Empty;
        }

        public bool Terminate { get; set; }
        public bool CancellationPending { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>Qualifier added to the report request, for example "/cu-EUR"; empty for none.</summary>
        public string SearchedCurrency { get; set; }
        public bool IncludeVoided { get; set; }
        /// <summary>Asks the host for the detailed report (tax breakup, fare basis).</summary>
        public bool IsDetailed { get; set; }
        public bool UseFopFromTicket { get; set; }
        public MainForm ParentWindow { get; set; }

        public void Start()
        {
            foreach (string pcc in ParentWindow.GetPccs().ToArray())
            {
                if (Terminate || CancellationPending)
                    break;
                ParentWindow.UpdateStatus("Searching " + pcc + "...");
                Tickets tickets = Search(pcc);
                ParentWindow.UpdateGrid(tickets);
                PccTotals totals = new PccTotals();
                totals.Add(Total(pcc, tickets));
                ParentWindow.UpdateTotals(totals);
            }
            ParentWindow.RefreshGrid();
        }

        /// <summary>
        /// The tickets of one PCC over the period (voids only when IncludeVoided). A refusal of the
        /// host is added to Program.ErrorList and gives no tickets.
        /// </summary>
        public Tickets Search(string pcc)
        {
            Tickets tickets = new Tickets();
            XmlDocument reply = Host.MakeXmlRequest("<TicketReport><PCC>" + SecurityElement.Escape(pcc) + "</PCC><StartDt>" +
                StartDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "</StartDt><EndDt>" +
                EndDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "</EndDt><Mods>" + SecurityElement.Escape(SearchedCurrency) +
                "</Mods><Detailed>" + (IsDetailed ? "Y" : "N") + "</Detailed></TicketReport>");

            XmlNode error = reply.DocumentElement.SelectSingleNode("ErrorResponse");
            if (error != null)
            {
                Program.ErrorList.Add(pcc + ": " + Utilities.GetChildNodeText(error, "Text"));
                return tickets;
            }

            string removals = Properties.Settings.Default.PseudoRemovalList ?? string.Empty;
            string[] pseudoRemovalList = removals.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (XmlNode node in reply.DocumentElement.SelectNodes("Ticket"))
            {
                Ticket ticket = new Ticket(node, pcc, UseFopFromTicket, pseudoRemovalList);
                if (IncludeVoided || !ticket.IsVoid)
                    tickets.Add(ticket);
            }
            return tickets;
        }

        /// <summary>
        /// The PCC's totals by form of payment, in the currency of its first ticket. Refunds are
        /// counted as cash refunds, not as sales, and add their total fare to the PCC's total.
        /// </summary>
        public static PccTicketTotal Total(string pcc, Tickets tickets)
        {
            PccTicketTotal total = new PccTicketTotal();
            total.Pcc = pcc;
            total.Currency = tickets.Count > 0 ? tickets[0].Currency : string.Empty;
            foreach (Ticket t in tickets)
            {
                double amount = t.TotalFare ?? 0;
                bool refund = t.TransactionType == "RF - Refund";
                if (refund)
                {
                    total.CashRefunds += t.RefundAmount ?? 0;
                    total.Total += amount;
                    continue;
                }
                switch (t.FormOfPayment)
                {
                    case "Cash": total.Cash += amount; break;
                    case "Check": total.Cheque += amount; break;
                    case "Non Ref": total.NonRef += amount; break;
                    case "Invoice": total.Inv += amount; break;
                    case "MS": total.Misc += amount; break;
                    case "PS": total.PS += amount; break;
                    default:
                        if (!t.FormOfPayment.StartsWith("Credit Card", StringComparison.OrdinalIgnoreCase))
                            continue;
                        total.CreditCard += amount;
                        break;
                }
                total.Total += amount;
            }
            return total;
        }
    }
}
