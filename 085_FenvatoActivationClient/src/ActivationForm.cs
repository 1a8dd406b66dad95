/*
 * A fixed-size dialog edits the company name and e-mail address held in an ActivationDetails
 * value. The caller sets ActivationDetails before showing the form, because that setter fills both
 * boxes and Register later writes into the same field. Enter triggers Register and Escape triggers
 * Cancel.
 */
using System;
using System.Windows.Forms;

namespace Fenvato.Activation.Client
{
	/// <summary>
	/// Asks for the company name and e-mail address that go with a registration. OK closes with
	/// DialogResult.OK and the entries in ActivationDetails; Cancel leaves them as they were.
	/// </summary>
	internal class ActivationForm : Form
	{
		private ActivationDetails activationDetails;
		private TextBox uxCompanyName;
		private TextBox uxEmail;

		public ActivationForm()
		{
			Text = "Activation";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new System.Drawing.Size(320, 130);

			Controls.Add(new Label { Text = "Company name:", Left = 10, Top = 14, Width = 100 });
			uxCompanyName = new TextBox { Left = 115, Top = 10, Width = 190 };
			Controls.Add(uxCompanyName);
			Controls.Add(new Label { Text = "E-mail:", Left = 10, Top = 44, Width = 100 });
			uxEmail = new TextBox { Left = 115, Top = 40, Width = 190 };
			Controls.Add(uxEmail);

			Button ok = new Button { Text = "Register", Left = 145, Top = 90, Width = 75 };
			// Register copies both boxes into the activationDetails field, then setting
			// DialogResult to OK closes the modal form; the caller reads the entries back through
			// the ActivationDetails property.
			ok.Click += delegate
			{
				activationDetails.CompanyName = uxCompanyName.Text;
				activationDetails.Email = uxEmail.Text;
				DialogResult = DialogResult.OK;
			};
			// Cancel closes the form through its own DialogResult with no handler, so the field
			// keeps the values that were set before the form was shown.
			Button cancel = new Button { Text = "Cancel", Left = 230, Top = 90, Width = 75, DialogResult = DialogResult.Cancel };
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public ActivationDetails ActivationDetails
		{
			get { return activationDetails; }
			set
			{
				// Setting the property also copies its values into the two boxes, so the dialog
				// opens already filled in.
				activationDetails = value;
				uxCompanyName.Text = value.CompanyName;
				uxEmail.Text = value.Email;
			}
		}
	}
}
