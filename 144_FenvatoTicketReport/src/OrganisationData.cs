using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using Fenvato.GDTools;

namespace Fenvato.TicketReport
{
    /// <summary>
    /// The organisations (PCCs with their agency name and users) the report covers. Update asks
    /// the host for each PCC of PccFilteredList (the agent's own PCC when there is no filter) and
    /// keeps the result in the user's GD tools folder; Read takes the kept data, or updates when
    /// there is none.
    /// </summary>
    public class OrganisationData
    {
        public OrganisationData()
        {
            Organisations = new List<Organisation>();
        }

        public List<Organisation> Organisations { get; private set; }

        /// <summary>PCCs to report on; null or empty for the agent's own PCC.</summary>
        public string[] PccFilteredList { get; set; }

        private static string FilePath
        {
            get { return Locations.CurrentUserFolder + "TicketReportOrganisations.xml"; }
        }

        public void Read()
        {
            if (File.Exists(FilePath))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(FilePath))
                        Organisations = (List<Organisation>)new XmlSerializer(typeof(List<Organisation>)).Deserialize(stream);
                    return;
                }
                catch (InvalidOperationException)
                {
                    // unreadable: read them from the host again
                }
            }
            Update();
        }

        public void Update()
        {
            List<string> pccs = new List<string>();
            if (PccFilteredList != null && PccFilteredList.Length > 0)
            {
                foreach (string pcc in PccFilteredList)
                    if (pcc.Trim().Length > 0)
                        pccs.Add(pcc.Trim().ToUpperInvariant());
            }
            else
            {
                Host.RetrievePccAndUserSON(true, false);
                pccs.Add(Host.PCC);
            }

            List<Organisation> organisations = new List<Organisation>();
            foreach (string pcc in pccs)
            {
                XmlDocument reply = Host.MakeXmlRequest("<AgencyUsers><PCC>" + SecurityElement.Escape(pcc) + "</PCC></AgencyUsers>");
                if (reply.DocumentElement.SelectSingleNode("ErrorResponse") != null)
                    continue;
                Organisation organisation = new Organisation();
                organisation.Pcc = pcc;
                organisation.Name = Utilities.GetChildNodeText(reply.DocumentElement, "Name");
                foreach (XmlNode node in reply.DocumentElement.SelectNodes("User"))
                {
                    User user = new User();
                    user.Pcc = pcc;
                    user.SignOn = Utilities.GetChildNodeText(node, "SON");
                    user.Name = Utilities.GetChildNodeText(node, "Name");
                    user.Level = Utilities.GetChildNodeText(node, "Level");
                    organisation.Users.Add(user);
                }
                organisations.Add(organisation);
            }
            Organisations = organisations;

            using (FileStream stream = File.Create(FilePath))
                new XmlSerializer(typeof(List<Organisation>)).Serialize(stream, organisations);
        }
    }
}
