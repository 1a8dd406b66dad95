/*
 * Fails manifest processing when a named context variable is empty. Execute and Undo run the same
 * check, so the guard applies whether the manifest runs forward or is rolled back.
 */
using Fenvato.Marketplace.Manifest.Exceptions;

namespace Fenvato.Marketplace.Manifest.Actions
{
    public class CheckVariableIsDefined : IManifestAction
    {
        #region Properties

        public int i { get; set; }
        public string Message { get; set; }
        public string VariableName { get; set; }

        #endregion

        #region IManifestAction Members

        public bool CanBeUndone
        {
            get { return true; }
        }

        public bool Execute(PackageManifestContext context)
        {
            return PerformAction(context);
        }

        public bool Undo(PackageManifestContext context)
        {
            return PerformAction(context);
        }

        private bool PerformAction(PackageManifestContext context)
        {
            // A null or empty value from context.Variables throws the exception built from Message
            // instead of returning false. This stops processing outright rather than reporting a
            // soft failure.
            if (string.IsNullOrEmpty(context.Variables[VariableName]))
            {
                throw ManifestException.ApplicationNotFound(Message);
            }

            return true;
        }

        #endregion

    }
}
