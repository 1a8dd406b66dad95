/*
 * Four Windows Forms classes built entirely in code: a dialog for a list of PCCs, a dialog that
 * edits the DaySpan setting, a read-only grid of tickets, and a flat toolbar-style button. The two
 * dialogs share a fixed, centred, non-resizable layout. In each, the accept button is Update or OK
 * and the cancel button is Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Fenvato.TicketReport
{
    /// <summary>Asks for a list of PCCs, separated by spaces.</summary>
    public class PCCFilterForm : Form
    {
        private readonly Label uxLabel = new Label { Left = 10, Top = 10, Width = 380, Height = 30, Text = "Enter the PCCs to report on (delimited by a space)" };
        private readonly TextBox uxPccs = new TextBox { Left = 10, Top = 45, Width = 380 };

        public PCCFilterForm()
        {
            Text = "PCC Filter";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 110);
            Button update = new Button { Text = "Update", Left = 230, Top = 75, Width = 75 };
            // Update sets no DialogResult, and closing a modal form this way makes ShowDialog
            // return Cancel. Callers must therefore read IsUpdateClicked to tell Update from
            // Cancel.
            update.Click += delegate { IsUpdateClicked = true; Close(); };
            Button cancel = new Button { Text = "Cancel", Left = 315, Top = 75, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { uxLabel, uxPccs, update, cancel });
            AcceptButton = update;
            CancelButton = cancel;
        }

        /// <summary>The prompt shown above the list.</summary>
        public string LabelOverride
        {
            set { uxLabel.Text = value; }
        }

        public string[] PccFilteredList
        {
            // Trims, upper-cases and splits on single spaces, dropping empty parts. For example, "
            // ab1  cd2 " gives ["AB1", "CD2"]. Tabs and commas are not separators, and an empty
            // box gives an empty array.
            get { return uxPccs.Text.Trim().ToUpperInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries); }
            // A null list clears the box. Otherwise the items are joined with one space, so codes
            // without spaces come back the same apart from case.
            set { uxPccs.Text = value == null ? string.Empty : string.Join(" ", value); }
        }

        /// <summary>True when the form was closed with Update.</summary>
        public bool IsUpdateClicked { get; private set; }
    }

    /// <summary>Sets how many days after the From date the report may run to (the DaySpan setting).</summary>
    public class DaySpanForm : Form
    {
        public DaySpanForm()
        {
            Text = "Day Span";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 80);
            int days;
            // A missing or unparsable setting leaves days at 0.
            int.TryParse(Properties.Settings.Default.DaySpan, out days);
            // Clamped to the control's 0 to 90 range, because a Value outside Minimum and Maximum
            // would throw. For example, "120" shows 90 and "-5" shows 0.
            NumericUpDown uxDays = new NumericUpDown { Left = 120, Top = 10, Width = 60, Minimum = 0, Maximum = 90, Value = Math.Min(Math.Max(days, 0), 90) };
            Button ok = new Button { Text = "OK", Left = 95, Top = 45, Width = 75 };
            ok.Click += delegate
            {
                // Only OK writes the setting, as a whole-number string, and Save persists it.
                // Cancel leaves the setting unchanged.
                Properties.Settings.Default.DaySpan = ((int)uxDays.Value).ToString();
                Properties.Settings.Default.Save();
                Close();
            };
            Button cancel = new Button { Text = "Cancel", Left = 175, Top = 45, Width = 75, DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Days after From:", Left = 10, Top = 13, Width = 105 }, uxDays, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }

    /// <summary>Lists the tickets of a period whose refunds need the agent's attention.</summary>
    public class PartialRefundTicketDisplay : Form
    {
        public PartialRefundTicketDisplay(string period, List<Ticket> tickets)
        {
            Text = "Partial refunds " + period;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 300);
            // Columns are generated from Ticket's public properties. The grid shows the list as
            // given and allows no edits or new rows.
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = tickets };
            Controls.Add(grid);
        }
    }

    /// <summary>A flat button with a large image above its text, as on a toolbar.</summary>
    public class LargeToolbarButton : Button
    {
        public LargeToolbarButton()
        {
            FlatStyle = FlatStyle.Flat;
            // Places the image above the text; whoever creates the button sets the image itself.
            TextImageRelation = TextImageRelation.ImageAboveText;
        }
    }
}
