/*
 * Checks that the host session has a sign-on ID and is not in the PCC XDB or QSB, warning and
 * returning false otherwise. It then gathers the PCC, terminal ID, Focalpoint version and
 * operating system, and returns the activation client's result for them.
 */
using System;
using System.Text;

namespace Fenvato.GDTools
{
    public class ActivationHelper
    {
        public static bool ProcessActivation(string applicationName, Version applicationVersion)
        {
            string pcc = String.Empty;
            string terminalID = String.Empty;
            Version focalpointVersion;
            string operatingSystem = String.Empty;

            // Fills Host.UserSON and Host.PCC, which the checks below read.
            Host.RetrievePccAndUserSON();
            StringBuilder TempBuffer = new StringBuilder();

            // A null UserSON is not equal to String.Empty, so it passes this check.
            if ((Host.UserSON == String.Empty))
            {
                System.Windows.Forms.MessageBox.Show("Please sign on and retry.", "Activation - " + applicationName + " " + applicationVersion.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }

            // An empty or any other PCC continues to activation.
            if ((Host.PCC == "XDB") || (Host.PCC == "QSB"))
            {
                System.Windows.Forms.MessageBox.Show("Please emulate your default PCC and retry.", "Activation - " + applicationName + " " + applicationVersion.ToString(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }

            pcc = Host.PCC;

            terminalID = Utilities.GetTerminalID();

            // The Version constructor throws on a null or malformed string, and nothing here
            // catches it.
            focalpointVersion = new Version(Utilities.FocalpointVersion);

            operatingSystem = Utilities.GetOperatingSystem();

            Activation.Client.Activation activation = new Fenvato.Activation.Client.Activation();

            return activation.ProcessActivation(applicationName, applicationVersion, terminalID, pcc, focalpointVersion, operatingSystem);
        }
    }
}
