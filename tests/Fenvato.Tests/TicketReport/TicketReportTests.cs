/*
 * Tests the PCC ticket report. PccMonitor.Search reads the desktop's TicketReport record for a PCC
 * into Tickets, PccMonitor.Total sums them by form of payment, and MainForm shows both in its
 * grids. The window tests show the form and let its background work report back through
 * WindowContext. WaitUntil then pumps messages until the expected state appears. Each test gets
 * its own DesktopSession, disposed after the test, while Program.ErrorList and the settings are
 * static and shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Fenvato.Tests.GDTools;
using Fenvato.TicketReport;
using Xunit;

namespace Fenvato.Tests.TicketReport
{
    public class TicketReportTests : IDisposable
    {
        private readonly DesktopSession session = new DesktopSession();

        public void Dispose()
        {
            session.Dispose();
        }

        /// <summary>
        /// Builds one Ticket element of the report record. Its issue date falls inside the range
        /// the searches ask for, and extra is appended inside the element for refund amounts or
        /// conjunctive numbers.
        /// </summary>
        private static string Ticket(string number, string type, string fop, string total, string extra = "")
        {
            return "<Ticket><TktNum>" + number + "</TktNum><IssueDt>20250105</IssueDt><SON>7XK1AB12CD</SON><AirV>EK</AirV>" +
                "<FOP>" + fop + "</FOP><PsgrName>JONES/ANNA</PsgrName><RecLoc>K7X2PQ</RecLoc><Currency>GBP</Currency>" +
                "<TotalFare>" + total + "</TotalFare><TransType>" + type + "</TransType>" + extra + "</Ticket>";
        }

        [Fact]
        public void The_report_of_a_pcc_lists_its_tickets_and_totals_them_by_form_of_payment()
        {
            // Four tickets: a cash sale, a card sale, a cash refund and a void. The void is left
            // out because IncludeVoided is off by default.
            session.Desktop.SetRecord("TicketReport", "7XK1", "<TicketReport>" +
                Ticket("1761234567890", "TK", "<ID>1</ID>", "595.50") +
                Ticket("1761234567891", "TK", "<ID>6</ID><Vnd>VI</Vnd>", "345.00", "<ConjTktNum>92</ConjTktNum>") +
                Ticket("1761234567893", "RF", "<ID>1</ID>", "-100.00", "<RefundAmt>100.00</RefundAmt>") +
                Ticket("1761234567894", "VD", "<ID>1</ID>", "50.00") +
                "</TicketReport>");
            Fenvato.TicketReport.Properties.Settings.Default.PseudoRemovalList = "7XK1";
            var monitor = new PccMonitor { StartDate = new DateTime(2025, 1, 1), EndDate = new DateTime(2025, 1, 7), SearchedCurrency = "/cu-GBP" };

            Tickets tickets = monitor.Search("7XK1");
            PccTicketTotal total = PccMonitor.Total("7XK1", tickets);

            // Ticket numbers come in record order with the void dropped.
            Assert.Equal(new[] { "1761234567890", "1761234567891", "1761234567893" }, tickets.Select(t => t.TicketNumber));
            // Form of payment ID 1 reads as Cash, and ID 6 as Credit Card followed by the vendor
            // code.
            Assert.Equal(new[] { "Cash", "Credit Card VI", "Cash" }, tickets.Select(t => t.FormOfPayment));
            Assert.Equal("RF - Refund", tickets[2].TransactionType);
            // The conjunctive suffix 92 is appended after a hyphen.
            Assert.Equal("1761234567891-92", tickets[1].TicketNumberWCX);
            // The sign-on shows the SON without its first four characters, which here repeat the
            // PCC.
            Assert.All(tickets, t => Assert.Equal("AB12CD", t.SignOn));
            Assert.Equal("GBP", total.Currency);
            Assert.Equal(595.50, total.Cash, 2);
            Assert.Equal(345.00, total.CreditCard, 2);
            Assert.Equal(100.00, total.CashRefunds, 2);
            // The total is cash plus card less cash refunds: 595.50 + 345.00 - 100.00 = 840.50.
            // The void's 50.00 is not counted.
            Assert.Equal(840.50, total.Total, 2);
            string request = session.Desktop.Requests.Single();
            // A single request carries the range as yyyyMMdd dates and the currency modifier as
            // given.
            Assert.Contains("<StartDt>20250101</StartDt><EndDt>20250107</EndDt><Mods>/cu-GBP</Mods>", request);
        }

        [Fact]
        public void Generate_report_shows_the_pccs_tickets_and_totals_in_the_window_and_returns_to_ready()
        {
            session.Desktop.Pcc = "7XK1";
            session.Desktop.SetRecord("AgencyUsers", "7XK1", "<AgencyUsers><Name>HIGH STREET TRAVEL</Name></AgencyUsers>");
            session.Desktop.SetRecord("TicketReport", "7XK1", "<TicketReport>" +
                Ticket("1761234567891", "TK", "<ID>6</ID><Vnd>VI</Vnd>", "345.00") + Ticket("1761234567890", "TK", "<ID>1</ID>", "595.50") +
                "</TicketReport>");
            // The organisations kept from an earlier start: the agent's own PCC.
            new OrganisationData().Update();

            using (var form = new MainForm())
            {
                // Mono's Windows Forms context posts to the thread that first made one, which need
                // not be this test's; the window's worker then reports to the window itself.
                SynchronizationContext previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                form.Show();
                SynchronizationContext.SetSynchronizationContext(previous);
                // Controls are found by name, searching child containers too.
                var generate = (Button)form.Controls.Find("uxGenerateReport", true).Single();
                var pcc = (ComboBox)form.Controls.Find("uxPCC", true).Single();
                var status = ((StatusStrip)form.Controls.Find("statusStrip1", true).Single()).Items["uxStatusLabel"];
                // The PCC list fills only after Show, through posted work, so selecting before it
                // has items would fail.
                WaitUntil(() => pcc.Items.Count > 0);
                pcc.SelectedIndex = 0;

                generate.PerformClick();
                // The search thread ends with a terminal entry, after the grid is redrawn.
                WaitUntil(() => generate.Enabled && session.Desktop.Entries.Contains("i"));

                Assert.Equal("Ready", status.Text);
                var grid = (DataGridView)form.Controls.Find("dataGridView1", true).Single();
                // The grid lists tickets in ascending ticket number, although the record holds 891
                // first.
                Assert.Equal(new object[] { "1761234567890", "1761234567891" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                DataGridViewRow totals = ((DataGridView)form.Controls.Find("dataGridViewTotals", true).Single()).Rows.Cast<DataGridViewRow>().Single();
                // The PCC's totals row: 595.50 cash plus 345.00 card gives 940.50.
                Assert.Equal(new object[] { "7XK1", "GBP", 595.50, 345.00, 940.50 },
                    new[] { "Pcc", "Currency", "Cash", "CreditCard", "Total" }.Select(name => totals.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == name).Value));
            }
        }

        [Fact]
        public void An_organisation_read_the_desktop_cannot_answer_is_told_to_the_agent_instead_of_showing_ready()
        {
            // No organisations kept from an earlier start, and the desktop no longer answers.
            File.Delete(Fenvato.GDTools.Locations.CurrentUserFolder + "TicketReportOrganisations.xml");
            // With the desktop disposed, its reads are expected to fail, and the deleted file
            // leaves the organisation update nothing to fall back on.
            session.Desktop.Dispose();

            using (var form = new MainForm())
            {
                var messages = new List<Form>();
                // A Windows Forms timer ticks through the message loop that WaitUntil pumps. Each
                // tick closes any other open form, such as a message box, and records it.
                var closer = new System.Windows.Forms.Timer { Interval = 200 };
                closer.Tick += (s, e) =>
                {
                    // ToList copies the forms first, because closing a form changes
                    // Application.OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        messages.Add(box);
                        box.Close();
                    }
                };
                closer.Start();
                SynchronizationContext previous = SynchronizationContext.Current;
                SynchronizationContext.SetSynchronizationContext(new WindowContext(form));
                form.Show();
                SynchronizationContext.SetSynchronizationContext(previous);
                var status = ((StatusStrip)form.Controls.Find("statusStrip1", true).Single()).Items["uxStatusLabel"];
                // Waits for the status to leave its updating text, whatever it changes to.
                WaitUntil(() => status.Text != "Updating organisation data. Please wait.");
                closer.Stop();

                Assert.Equal("Organisation data could not be updated", status.Text);
                // Exactly one message is expected to have been shown to the agent.
                Assert.Single(messages);
            }
        }

        /// <summary>Posts to the window's own thread, whose messages WaitUntil runs.</summary>
        private sealed class WindowContext : SynchronizationContext
        {
            private readonly Control window;

            public WindowContext(Control window)
            {
                this.window = window;
            }

            /// <summary>
            /// Only Post is routed to the window; Send keeps the base behaviour of running the
            /// callback at once on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                // BeginInvoke queues the callback on the window's thread, where it runs once that
                // thread pumps messages.
                window.BeginInvoke(callback, state);
            }
        }

        /// <summary>Runs the window's message loop until the condition holds, for at most 20 seconds.</summary>
        private static void WaitUntil(Func<bool> condition)
        {
            // Returns without error when time runs out, leaving the test's asserts to report the
            // failure.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < end)
            {
                // Runs pending window messages, including callbacks posted through WindowContext
                // and timer ticks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void Voided_tickets_are_reported_only_when_asked_for()
        {
            session.Desktop.SetRecord("TicketReport", "7XK1", "<TicketReport>" + Ticket("1761234567894", "VD", "<ID>1</ID>", "50.00") + "</TicketReport>");

            // A voided ticket alone gives an empty search by default.
            Assert.Empty(new PccMonitor().Search("7XK1"));
            Assert.Equal("VD - Void", new PccMonitor { IncludeVoided = true }.Search("7XK1").Single().TransactionType);
        }

        [Fact]
        public void A_pcc_the_host_refuses_gives_no_tickets_and_is_listed_as_an_error()
        {
            // ErrorList is static, so errors left by earlier tests are cleared first.
            Fenvato.TicketReport.Program.ErrorList.Clear();

            // No record is set for ZZZ9, so the search is expected to give no tickets and to list
            // the PCC with NO DATA.
            Assert.Empty(new PccMonitor().Search("ZZZ9"));
            Assert.Equal(new[] { "ZZZ9: NO DATA" }, Fenvato.TicketReport.Program.ErrorList);
        }
    }
}
