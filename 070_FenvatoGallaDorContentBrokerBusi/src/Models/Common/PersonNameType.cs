/*
 * Holds a full person name in which prefixes, given names, middle names and titles can each
 * repeat, while surname, surname prefix and name type are single strings. The constructor creates
 * the four lists empty, so callers can add to them at once, and the three strings start null.
 * Unlike PassengerName, it carries no operation flag.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PersonNameType : IPersonNameType
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public PersonNameType()
        {
            this.NamePrefix = new List<string>();
            this.GivenName = new List<string>();
            this.MiddleName = new List<string>();
            this.NameTitle = new List<string>();
        }

        #endregion constructor

        public IList<string> NamePrefix
        {
            get;
            set;
        }
        public IList<string> GivenName
        {
            get;
            set;
        }

        public IList<string> MiddleName
        {
            get;
            set;
        }

        public string SurnamePrefix
        {
            get;
            set;
        }

        public string Surname
        {
            get;
            set;
        }
        public IList<string> NameTitle
        {
            get;
            set;
        }
        public string NameType
        {
            get;
            set;
        }

    }
}
