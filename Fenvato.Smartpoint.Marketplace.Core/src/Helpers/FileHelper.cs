using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Fenvato.Smartpoint.Marketplace.Core.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// Gives every user (the Users group) full control of a file or folder, so a file written
        /// by an elevated updater stays usable by the users.
        /// </summary>
        public static void SetPathFullPermissions(string path)
        {
            var users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            if (Directory.Exists(path))
            {
                var security = Directory.GetAccessControl(path);
                security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(path, security);
            }
            else
            {
                var security = File.GetAccessControl(path);
                security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl, AccessControlType.Allow));
                File.SetAccessControl(path, security);
            }
        }
    }
}
