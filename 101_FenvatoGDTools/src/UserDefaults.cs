using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Fenvato.GDTools
{
    /// <summary>
    /// Where a GD tools program's window was last left: kept per program in the user's
    /// application data (Fenvato\GDTools\&lt;program&gt;.xml), read by Load and written by Persist.
    /// </summary>
    public static class UserDefaults
    {
        /// <summary>Top of the window as last stored; 0 when nothing is stored.</summary>
        public static int AppPositionTop { get; private set; }

        /// <summary>Left of the window as last stored; 0 when nothing is stored.</summary>
        public static int AppPositionLeft { get; private set; }

        /// <summary>Reads the stored position and puts the form there when it is on a screen.</summary>
        public static void Load(Form form)
        {
            AppPositionTop = 0;
            AppPositionLeft = 0;
            string path = FilePath();
            if (!File.Exists(path))
                return;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(path);
                AppPositionTop = Convert.ToInt32(Utilities.GetChildNodeText(document.DocumentElement, "Top"));
                AppPositionLeft = Convert.ToInt32(Utilities.GetChildNodeText(document.DocumentElement, "Left"));
            }
            catch (Exception)
            {
                return;
            }

            if (AppPositionTop > 0 && AppPositionLeft > 0 &&
                SystemInformation.VirtualScreen.Contains(AppPositionLeft, AppPositionTop))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Top = AppPositionTop;
                form.Left = AppPositionLeft;
            }
        }

        /// <summary>Stores where the form is now (nothing when it is minimised).</summary>
        public static void Persist(Form form)
        {
            if (form.WindowState == FormWindowState.Minimized)
                return;
            try
            {
                string path = FilePath();
                XmlDocument document = new XmlDocument();
                XmlElement root = document.CreateElement("UserDefaults");
                document.AppendChild(root);
                root.AppendChild(document.CreateElement("Top")).InnerText = form.Top.ToString();
                root.AppendChild(document.CreateElement("Left")).InnerText = form.Left.ToString();
                document.Save(path);
            }
            catch (Exception)
            {
                // The position is a convenience: a folder that cannot be written loses it only.
            }
        }

        private static string FilePath()
        {
            return Locations.CurrentUserFolder + Application.ProductName + ".xml";
        }
    }
}
