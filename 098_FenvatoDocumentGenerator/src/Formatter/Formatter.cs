/*
 * Base class for the document formatters. FormatFile is a virtual hook that returns true here.
 * ReadFormatter pulls per-type layout values from Formatter.xml in Setting.SettingPath and hands
 * back three strings through out parameters. Any value the file does not supply comes back as an
 * empty string.
 */
using System;
using System.Xml;
using System.IO;
using System.Configuration;




namespace Fenvato.DocumentGenerator.Formatter
{
    public class Formatter
    {

        public virtual bool FormatFile()
        {
            return true;
        }

        /// <summary>
        /// Only a root element named DocumentType, compared ignoring case, is searched. Under it,
        /// the child named after Setting.OutputFileType supplies the Logo text and the first
        /// child's text of LineNumbers and PassengerLastName. A later matching element overwrites
        /// an earlier one.
        /// </summary>
        public bool ReadFormatter(out string Logo, out string BoldLines, out string LastName)
        {
            string logo = string.Empty;
            string bl = string.Empty;
            string ln = string.Empty;
            try
            {
                FileStream xfs = new FileStream(Setting.SettingPath + "\\Formatter.xml", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xfs);
                foreach (XmlNode Xn in xmlDocument.ChildNodes)
                {
                    if (Xn.Name.ToUpper() == "DocumentType".ToUpper())
                    {
                        foreach (XmlNode child in Xn.ChildNodes)
                        {
                            if (child.Name.ToUpper().Equals(Setting.OutputFileType.ToString().ToUpper()))
                            {
                                foreach (XmlNode FormatterNodes in child.ChildNodes)
                                {
                                    if (FormatterNodes.Name.ToUpper() == "Logo".ToUpper())
                                    {
                                        logo = FormatterNodes.InnerText.Trim();
                                    }
                                    if(FormatterNodes.Name.ToUpper()=="LineNumbers".ToUpper())
                                    {
                                        bl=FormatterNodes.FirstChild.InnerText.Trim();
                                    }
                                    if (FormatterNodes.Name.ToUpper() == "PassengerLastName".ToUpper())
                                    {
                                        ln = FormatterNodes.FirstChild.InnerText.Trim();
                                    }


                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are rethrown, so the out values are set and true returned only when the
                // read succeeds.
                throw exception;
            }
            Logo = logo;
            BoldLines = bl;
            LastName = ln;
            return true;

        }
    }
}
