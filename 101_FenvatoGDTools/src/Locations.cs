using System;
using System.IO;

namespace Fenvato.GDTools
{
    /// <summary>Folders the GD tools programs keep their files in.</summary>
    public static class Locations
    {
        /// <summary>
        /// The current user's folder of the GD tools (Fenvato\GDTools under the user's
        /// application data), created when missing; it ends with a separator so that a file name
        /// can be appended.
        /// </summary>
        public static string CurrentUserFolder
        {
            get
            {
                string folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Fenvato"), "GDTools");
                Directory.CreateDirectory(folder);
                return folder + Path.DirectorySeparatorChar;
            }
        }
    }
}
