/*
 * Starts the file at MsiPath, resolved through the package source, as a process and waits for it
 * to finish. A failed start or an exit code other than success is turned into a manifest
 * exception. Undo does nothing.
 */
using System;
using System.Diagnostics;
using Fenvato.Marketplace.Manifest.Exceptions;
using System.IO;

namespace Fenvato.Marketplace.Manifest.Actions
{
  public class SmartpointMsiExecute : IManifestAction
  {
      /// <summary>
      /// Default constructor
      /// </summary>
        public SmartpointMsiExecute()
      {
      }

        public SmartpointMsiExecute(string msiPath)
      {
         this.MsiPath = msiPath;
      }

        /// <summary>
        /// Path to MSI.
        /// </summary>
        public string MsiPath { get; set; }

        #region IManifestAction Members

        public bool CanBeUndone
        {
            get { return false; }
        }

        public bool Execute(PackageManifestContext context)
        {
            // wait and windowStyle are fixed locals, so every run waits for the process and uses
            // the Normal window style, parsed back from its name.
            bool wait = true;
            string windowStyle = ProcessWindowStyle.Normal.ToString();

            var psi = new ProcessStartInfo();

            psi.FileName = context.FileManager.GetSourceName(MsiPath);

            if (windowStyle != null)
                psi.WindowStyle = (ProcessWindowStyle)Enum.Parse(typeof(ProcessWindowStyle), windowStyle);
            else
                psi.WindowStyle = ProcessWindowStyle.Hidden;

            using (var proc = new Process())
            {
                proc.StartInfo = psi;

                // Whatever exception Start raises is replaced by the one from
                // UserAbortedException.
                try
                {
                    proc.Start();
                }
                catch
                {
                    throw ManifestException.UserAbortedException();
                }

                if (wait)
                {
                    // WaitForExit blocks with no timeout until the process ends. The exit code is
                    // then cast to MsiExitCodes, and any value other than Success throws with the
                    // unresolved MsiPath and that code.
                    proc.WaitForExit();
                    // check process exit code
                    MsiExitCodes ec = (MsiExitCodes)(proc.ExitCode);
                    if (ec != MsiExitCodes.Success)
                    {
                        throw ManifestException.ExecutableReturnedNonZero(MsiPath, ec);
                    }
                }
            }

            return true;
        }

        public bool Undo(PackageManifestContext context)
        {
            return true; //not possible
        }

        #endregion

      
  }
}
