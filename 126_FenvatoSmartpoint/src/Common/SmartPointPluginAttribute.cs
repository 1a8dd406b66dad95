/*
 * Describes a plugin class through free-text developer, company, version, build and description
 * fields, plus Id and Organisation strings that are parsed into Guids as soon as they are set.
 */
using System;

namespace Fenvato.Smartpoint.Common
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SmartPointPluginAttribute : Attribute
    {
        private Guid guid;
        private string id;

        public SmartPointPluginAttribute()
        {
        }

        public string Developer { get; set; }
        public string Company { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// The Guid constructor throws on a null or badly formatted string, so an invalid Id fails
        /// when the attribute is instantiated. Until Id is set, Guid stays Guid.Empty.
        /// </summary>
        public string Id {
            get { return id; }
            set
            {
                id = value;
                guid = new Guid(id);
            }
        }
        public Guid Guid { get { return guid; } }

        private string organisation;
        private Guid organisationGuid;

        /// <summary>
        /// Organisation is parsed the same way as Id, so it must also be a valid Guid string, and
        /// OrganisationGuid stays Guid.Empty until it is set.
        /// </summary>
        public string Organisation
        {
            get { return organisation; }
            set
            {
                organisation = value;
                organisationGuid = new Guid(organisation);
            }
        }
        public Guid OrganisationGuid { get { return organisationGuid; } }
    }
}
